/*
 * Reads and sets the started flag of modules in the shared module list from GlobalParam. Both
 * methods look for the first ModuleInfoStruct whose ModuleID matches the given id, ignoring letter
 * case. When the list is missing or nothing matches, nothing changes.
 */
using System;
using java.util;

namespace telberix.common
{
	/// <summary>
	/// ModuleHelper 的摘要说明。
	/// </summary>
	public class ModuleHelper
	{
		public ModuleHelper()
		{
		}
		#region 判断某一模块是否已经运行
		/// <summary>
		/// 判断某一模块是否已经运行
		/// </summary>
		/// <param name="moduleid"></param>
		/// <returns></returns>
		public static bool IsModuleRunning(String moduleid)
		{
			bool isRun = false;
			Vector moduleList = GlobalParam.getModuleList();
			if (moduleList == null)
				return false;
			ModuleInfoStruct module = null;
			for(int i=0;i<moduleList.size();i++)
			{
				module = (ModuleInfoStruct) moduleList.elementAt(i);
				if (module.ModuleID.ToUpper().Equals(moduleid.ToUpper()))
				{
					// Only the first match is used, so a duplicate ID later in the list is
					// ignored. The method returns false when no entry matches.
					isRun = module.FrameStartup;
					break;
				}
			}
			return isRun;
		}

		/// <summary>
		/// 设置某个模块为已经运行
		/// </summary>
		/// <param name="moduleid"></param>
		/// <param name="bRun"></param>
		public static void setModuleRunningStatus(String moduleid,bool bRun)
		{
			Vector moduleList = GlobalParam.getModuleList();
			if (moduleList == null)
				return;
			ModuleInfoStruct module = null;
			for(int i=0;i<moduleList.size();i++)
			{
				module = (ModuleInfoStruct) moduleList.elementAt(i);
				if (module.ModuleID.ToUpper().Equals(moduleid.ToUpper()))
				{
					module.FrameStartup = bRun;
					break;
				}
			}
		}
		#endregion
	}
}
