using System;

using telberix.common;

namespace telberix
{
	//--------------------------------------------------------------------------------------------
	// 模块的方法主要给调用者（模块启动管理器）调用时，提供使用的接口方法
	//
	// getID() - 返回模块的ID号
	// getName() - 返回模块的中文名称
	// getKindID() - 返回模块的从属类别
	// getRights() - 返回模块的权限集（用来判断是否显示菜单等）
	//
	// postMessage() - 提供模块接受消息的接口方法，该方法只有
	//                 扩展类对象接收消息，扩展类主窗体对象方法的new对象调用处理
	//
	// refreshInterface() - 刷新模块的人机接口， 扩展类主窗体对象方法的new对象调用处理，? 已经不再使用，采用上面post消息通知的方式
	//--------------------------------------------------------------------------------------------
	/// <summary>
	/// 该接口为各模块提供接口方法
	/// </summary>
	public interface ModuleInfoInterface
	{
		/// <summary>
		/// GSOFT/SID/EIP/Designer/BUSS/FORM/STDS/SAMP/ADMIN/LOG/DOCT
		/// </summary>
		/// <returns></returns>
		String getID();
		/// <summary>
		/// 模块名称
		/// </summary>
		/// <returns></returns>
		String getName();
		/// <summary>
		/// 模块属性
		/// </summary>
		/// <returns></returns>
		String getKindID();
		/// <summary>
		/// 本机开发 还是远程开发（大应用）
		/// </summary>
		/// <returns></returns>
		String getRights();
		/// <summary>
		/// 模块间消息进行通行
		/// </summary>
		/// <param name="strMsg"></param>
		void postMessage(String strMsg);
		/// <summary>
		/// 模块内部提供接口
		/// </summary>
		void refreshInterface();
	}

	/// <summary>
	/// 该接口为各模块提供接口方法
	/// </summary>
	public interface ModuleInfoInterface2
	{
		/// <summary>
		/// GSOFT/SID/EIP/Designer/BUSS/FORM/STDS/SAMP/ADMIN/LOG/DOCT
		/// </summary>
		/// <returns></returns>
		String getID();
		/// <summary>
		/// 模块名称
		/// </summary>
		/// <returns></returns>
		String getName();
		/// <summary>
		/// 模块属性
		/// </summary>
		/// <returns></returns>
		String getKindID();
		/// <summary>
		/// 远程开发 还是本机开发（大应用）
		/// </summary>
		/// <returns></returns>
		String getRights();
		/// <summary>
		/// 模块间消息通信
		/// </summary>
		/// <param name="strMsg"></param>
		void postMessage(String strMsg);
		/// <summary>
		/// 模块内部提供接口
		/// </summary>
		void refreshInterface();
		/// <summary>
		/// Unlike ModuleInfoInterface, modules implementing this version also supply their toolbar
		/// buttons.
		/// </summary>
		System.Windows.Forms.ToolBarButton[] getModuleTbButton();
	}

	// 模块的版本定义
	public enum DeclareModuleVersion: int
	{
		TYVersion = 0,
		TY_ALLDECL_Version = 1,
		DG_ALLDECL_Version = 2
	}
}
