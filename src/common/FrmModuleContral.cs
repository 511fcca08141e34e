/*
 * Drives the enabled state of a form's nine menu items and eight toolbar buttons from a status
 * code. The constructor replaces any null control with a new, unattached MenuItem or
 * ToolBarButton, so the Set methods can set Enabled without null checks, then applies the initial
 * status through ExcProcess. Each status code maps onto one of three layouts, and iStatus records
 * what Status() reports.
 */
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Resources;

namespace telberix.common
{
	/// <summary>
	/// Summary description for FrmModuleContral.
	/// </summary>

	public class FrmModuleContral
	{
		private MenuItem newMenuItem;
		private MenuItem openMenuItem;
		private MenuItem copyMenuItem;
		private MenuItem saveMenuItem;
		private MenuItem preSendMenuItem;
		private MenuItem printMenuItem;
		private MenuItem cancelMenuItem;
		private MenuItem editMenuItem;
		/// <summary>
		/// Save-as has a menu item but no toolbar button, so nine menu items and eight buttons are
		/// tracked.
		/// </summary>
		private MenuItem saveAsMenuItem;
		
		private ToolBarButton newButton;
		private ToolBarButton openButton;
		private ToolBarButton copyButton;
		private ToolBarButton saveButton;
		private ToolBarButton preSendButton;
		private ToolBarButton printButton;
		private ToolBarButton cancelButton;
		private ToolBarButton editButton;
		/// <summary>
		/// Holds the last code passed to ExcProcess, rewritten by the Set methods to 0, 1 or 2 for
		/// in-range codes.
		/// </summary>
		private	int iStatus; 

		/// <summary>
		/// Passes nulls for all 17 controls and code 1, so every control is a placeholder and the
		/// open layout is applied to them.
		/// </summary>
		public FrmModuleContral() : this(null, null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null, 1)
		{
			iStatus = 1;
		}

		public FrmModuleContral(MenuItem   newMenuItem,
			MenuItem   openMenuItem,
			MenuItem   copyMenuItem,
			MenuItem   saveMenuItem,
			MenuItem   preSendMenuItem,
			MenuItem   printMenuItem,
			MenuItem   cancelMenuItem,
			MenuItem   editMenuItem,
			MenuItem   saveAsMenuItem,
			ToolBarButton   newButton,
			ToolBarButton   openButton,
			ToolBarButton   copyButton,
			ToolBarButton   saveButton,
			ToolBarButton   preSendButton,
			ToolBarButton   printButton,
			ToolBarButton   cancelButton,
			ToolBarButton   editButton,
			int pStatus)
		{
			iStatus = 1;            
			// Substituting a detached control keeps later Enabled assignments from throwing; a
			// caller passing only some controls still gets the full layout on those it supplied.
			if (newMenuItem  != null)
			{
				this.newMenuItem     = newMenuItem;
			}
			else
			{
				this.newMenuItem = new MenuItem();
			}

			if (openMenuItem  != null)
			{
				this.openMenuItem    = openMenuItem;
			}
			else
			{
				this.openMenuItem = new MenuItem();
			}

			if (copyMenuItem  != null)
			{
				this.copyMenuItem     = copyMenuItem;
			}
			else
			{
				this.copyMenuItem = new MenuItem();
			}

			if (saveMenuItem  != null)
			{
				this.saveMenuItem     = saveMenuItem;
			}
			else
			{
				this.saveMenuItem = new MenuItem();
			}

			if (preSendMenuItem != null)
			{
				this.preSendMenuItem  = preSendMenuItem;
			}
			else
			{
				this.preSendMenuItem = new MenuItem();
			}

			if (printMenuItem    != null)
			{
				this.printMenuItem   = printMenuItem;
			}
			else
			{
				this.printMenuItem = new MenuItem();
			}

			if (cancelMenuItem   != null)
			{
				this.cancelMenuItem   = cancelMenuItem;
			}
			else
			{
				this.cancelMenuItem = new MenuItem();
			}

			if (editMenuItem     != null)
			{
				this.editMenuItem    = editMenuItem;
			}
			else
			{
				this.editMenuItem = new MenuItem();
			}

			if (newButton     != null)
			{
				
				this.newButton    = newButton;
			}
			else
			{
				this.newButton = new ToolBarButton();
			}

			if (saveAsMenuItem    != null)
			{
				this.saveAsMenuItem    = saveAsMenuItem;
			}
			else
			{
				this.saveAsMenuItem = new MenuItem();
			}

			
			if (openButton    != null)
			{
				this.openButton   = openButton;
			}
			else
			{
				this.openButton = new ToolBarButton();
			}

			if (copyButton    != null)
			{
				this.copyButton   = copyButton;
			}
			else
			{
				this.copyButton = new ToolBarButton();
			}

			if (saveButton    != null)
			{
				this.saveButton   = saveButton;
			}
			else
			{
				this.saveButton = new ToolBarButton();
			}

			if (preSendButton != null)
			{
				this.preSendButton= preSendButton;
			}
			else
			{
				this.preSendButton = new ToolBarButton();
			}

			if (printButton   != null)
			{
				this.printButton  = printButton;
			}
			else
			{
				this.printButton = new ToolBarButton();
			}

			if (cancelButton  != null)
			{
				this.cancelButton = cancelButton;
			}
			else
			{
				this.cancelButton = new ToolBarButton();
			}

			if (editButton    != null)
			{
				this.editButton   = editButton;
			}
			else
			{
				this.editButton = new ToolBarButton();
			}

			// Runs last, after all fields are filled, because every Set method touches all 17
			// controls.
			ExcProcess(pStatus); 
		}


		public void ExcProcess(int pProcess)
		{
			// The code is stored before the range check, so a value such as 9 is returned by
			// Status() while no control changes.
			iStatus = pProcess; 

			if (pProcess < 0 || pProcess > 8)
				return;

			// Codes 3, 4, 6, 7 and 8 all fall back to the open layout and code 5 to the new
			// layout, so after ExcProcess(3) Status() returns 1, not 3.
			switch(pProcess)
			{
				case 0: SetNewStatus();
					break;
				case 1: SetOpenStatus();
					break;
				case 2: SetEditStatus();
					break;
				case 3: SetCancelStatus();
					break;
				case 4: SetPrintStatus();
					break;
				case 5: SetCopyStatus();
					break;
				case 6: SetSaveStatus();
					break;
				case 7: SetPreSendStatus();
					break;
				case 8: SetSaveAsStatus();
					break;
				default:
					break;
			}
	   }

		public	int Status()
		{
			return iStatus; 
		}


		/// <summary>
		/// Only save is enabled, on both the menu item and the button.
		/// </summary>
		private void SetNewStatus()
		{
			iStatus = 0;              //数据状态为 新建数据

			newMenuItem.Enabled  = false;
			openMenuItem.Enabled = false;
			copyMenuItem.Enabled = false;
			saveMenuItem.Enabled = true;
			preSendMenuItem.Enabled = false;
			printMenuItem.Enabled = false;
			cancelMenuItem.Enabled = false;
			editMenuItem.Enabled = false;
			saveAsMenuItem.Enabled = false;


			newButton.Enabled = false;
			openButton.Enabled = false;
			copyButton.Enabled = false;
			saveButton.Enabled = true;
			preSendButton.Enabled = false;
			printButton.Enabled = false;
			cancelButton.Enabled = false;
			editButton.Enabled = false;
				
		}

		/// <summary>
		/// Enables every command except save and cancel; save-as, which has no button, is enabled
		/// on the menu only.
		/// </summary>
		private void SetOpenStatus()
		{
			iStatus = 1;              //数据状态为 打开数据

			newMenuItem.Enabled  = true;
			openMenuItem.Enabled = true;
			copyMenuItem.Enabled = true;
			saveMenuItem.Enabled = false;
			preSendMenuItem.Enabled = true;
			printMenuItem.Enabled = true;
			cancelMenuItem.Enabled = false;
			editMenuItem.Enabled = true;
			saveAsMenuItem.Enabled = true;
			newButton.Enabled = true;
			openButton.Enabled = true;
			copyButton.Enabled = true;
			saveButton.Enabled = false;
			preSendButton.Enabled = true;
			printButton.Enabled = true;
			cancelButton.Enabled = false;
			editButton.Enabled = true;

		}


		/// <summary>
		/// Only save and cancel are enabled; everything the open layout allows is disabled here.
		/// </summary>
		private void SetEditStatus()
		{
			iStatus = 2;            //数据状态为 编辑数据

			newMenuItem.Enabled  = false;
			openMenuItem.Enabled = false;
			copyMenuItem.Enabled = false;
			saveMenuItem.Enabled = true;
			preSendMenuItem.Enabled = false;
			printMenuItem.Enabled = false;
			cancelMenuItem.Enabled = true;
			editMenuItem.Enabled = false;
			saveAsMenuItem.Enabled = false;
			newButton.Enabled = false;
			openButton.Enabled = false;
			copyButton.Enabled = false;
			saveButton.Enabled = true;
			preSendButton.Enabled = false;
			printButton.Enabled = false;
			cancelButton.Enabled = true;
			editButton.Enabled = false;
		}

		/// <summary>
		/// Cancel, print, save, pre-send and save-as all return to the open layout with status 1;
		/// the assignment before the call is repeated inside SetOpenStatus.
		/// </summary>
		private void SetCancelStatus()
		{
			iStatus = 1;
			SetOpenStatus();
		}

		private void SetPrintStatus()
		{
			iStatus = 1;
			SetOpenStatus();
		}

		private void SetSaveStatus()
		{
			iStatus = 1;
			SetOpenStatus();
		}

		/// <summary>
		/// Copy switches to the same layout as new, with status 0 also set inside SetNewStatus.
		/// </summary>
		private void SetCopyStatus()
		{
			iStatus = 0;
			SetNewStatus();
		}

		private void SetPreSendStatus()
		{
			iStatus = 1;
			SetOpenStatus();
		}

		private void SetSaveAsStatus()
		{
			iStatus = 1;
			SetOpenStatus();
		}
	}
}
