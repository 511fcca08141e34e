/*
 * Holds a module's file name, display name and ID as public fields. The two virtual getters return
 * the stored name and ID unchanged.
 */
using System;

namespace telberix
{
	/// <summary>
	/// ModuleItem 的摘要说明。
	/// </summary>
	public class ModuleItem
	{
		public String strFileName="";
		public String strModuleName="";
		public String strModuleID="";

		/// <summary>
		/// Stores the three arguments as given, with no null or empty checks.
		/// </summary>
		public ModuleItem (String strFileName,String strModuleName,String strModuleID)
		{
			this.strFileName = strFileName;
			this.strModuleName = strModuleName;
			this.strModuleID = strModuleID;
		}

		/// <summary>
		/// 模块ID
		/// </summary>
		/// <returns></returns>
		public virtual String getModuleID()
		{
			return strModuleID;
		}
		
		/// <summary>
		/// 模块名称
		/// </summary>
		/// <returns></returns>
		public virtual String getModuleName()
		{
			return strModuleName;
		}
	}
}
