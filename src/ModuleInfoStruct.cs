using System;
using System.Windows.Forms;

namespace telberix
{
	/// <summary>
	/// ModuleInfoStruct 的摘要说明。
	/// </summary>
	public class ModuleInfoStruct
	{
		/// <summary>
		/// 模块的ID号
		/// </summary>
		public String ModuleID = "";
		/// <summary>
		/// 模块的名称
		/// </summary>
		public String ModuleName="";
		public String ModuleEnName="";
		/// <summary>
		/// 模块类型ID
		/// </summary>
		public String ModuleKind="";
		/// <summary>
		/// 模块所在路径
		/// </summary>
		public String ModuleDir="";
		/// <summary>
		/// 模块的版本号
		/// </summary>
		public String ModuleVersion="";
		/// <summary>
		/// 模块权限
		/// </summary>
		public String ModuleRight="";
		/// <summary>
		/// 默认为false
		/// </summary>
		public bool ModuleRegister = false;
		/// <summary>
		/// 是否为已启动
		/// </summary>
		public bool FrameStartup = false;
		/// <summary>
		/// 模块在内存中位置信息 序号
		/// </summary>
		public int ModuleIndex = 0;
		/// <summary>
		/// 存储加载的对象
		/// </summary>
		public Form FrameWindow = null;
	}
}
