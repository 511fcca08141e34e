/*
 * Lets a caller pass around, as an object, a method that takes a title and a message string and
 * returns nothing. createDelegateHelper binds that method by name to a .NET delegate of the
 * private type d. invoke and dynamicInvokeHelper then call it through __sysDelegate.
 */
using System;

namespace telberix
{
	public sealed class ShowMsgNotify : com.ms.lang.Delegate
	{
		/// <summary>
		/// The signature string names two String parameters and a void return, matching d.
		/// </summary>
		public ShowMsgNotify(Object @object, System.String method) : base(@object, method, "(Ljava/lang/String;Ljava/lang/String;)V")
		{
		}
		
		/// <summary>
		/// Casts __sysDelegate to d, so it must hold a delegate of that type.
		/// </summary>
		public void invoke(System.String strTitle, System.String strMsg)
		{
			((d) __sysDelegate).Invoke(strTitle, strMsg);
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
		
		[com.ms.vjsharp.cor.JavaFlags(32769)][System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public override System.Delegate createDelegateHelper(Object @object, System.String method)
		{
			if (method == null) throw new java.lang.NullPointerException();
			// Finds d by its nested name in this assembly and binds the named method on @object.
			return System.Delegate.CreateDelegate(GetType().Assembly.GetType("telberix.ShowMsgNotify+d"), @object, method);
		}
		
		[com.ms.vjsharp.cor.JavaFlags(32769)][System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public override System.Object dynamicInvokeHelper(System.Object[] args)
		{
			// Only the title and message are copied.
			System.Object[] invokeArgs = new System.Object[args.Length];
			invokeArgs[0] = args[0];
			invokeArgs[1] = args[1];
			return ((d) __sysDelegate).DynamicInvoke(invokeArgs);
		}
		
		[com.ms.vjsharp.cor.InnerAttribute][System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]  [com.ms.vjsharp.cor.JavaFlags(32818)]
		private delegate void d(System.String strTitle, System.String strMsg);
	}
}
