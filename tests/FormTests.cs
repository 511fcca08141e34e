using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using telberix;
using telberix.common;
using telberix.log;
using Xunit;

namespace telberix.Tests
{
	// Windows Forms under Mono and Xvfb.
	public class FormTests
	{
		private static T Find<T>(Form form, string name) where T : Control
		{
			// Searches child controls recursively. An absent name throws instead of returning
			// null.
			return (T)form.Controls.Find(name, true)[0];
		}

		private static void Pump(int milliseconds)
		{
			// Processes queued messages for the given time, so Show, timers and BeginInvoke calls
			// run on this thread.
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		[Fact]
		public void FormStateEnablesMenuItemsAndButtonsForEachStatus()
		{
			MenuItem newItem = new MenuItem(), openItem = new MenuItem(), copyItem = new MenuItem(), saveItem = new MenuItem(),
				preSendItem = new MenuItem(), printItem = new MenuItem(), cancelItem = new MenuItem(), editItem = new MenuItem();
			ToolBarButton newButton = new ToolBarButton(), saveButton = new ToolBarButton(), cancelButton = new ToolBarButton(), editButton = new ToolBarButton();
			// Starts in status 1. The null arguments stand for items and buttons that are not
			// tested.
			FrmModuleContral control = new FrmModuleContral(newItem, openItem, copyItem, saveItem, preSendItem, printItem, cancelItem, editItem, null,
				newButton, null, null, saveButton, null, null, cancelButton, editButton, 1);

			Assert.Equal(1, control.Status());
			Assert.True(newItem.Enabled && openItem.Enabled && copyItem.Enabled && printItem.Enabled && editItem.Enabled && preSendItem.Enabled);
			Assert.False(saveItem.Enabled || cancelItem.Enabled || saveButton.Enabled || cancelButton.Enabled);
			Assert.True(newButton.Enabled && editButton.Enabled);

			// Status 0 allows saving but not cancel. Status 2 also allows cancel, and 9 behaves
			// like 2 for save, cancel and new.
			control.ExcProcess(0);
			Assert.Equal(0, control.Status());
			Assert.True(saveItem.Enabled && saveButton.Enabled);
			Assert.False(newItem.Enabled || openItem.Enabled || editItem.Enabled || cancelItem.Enabled || newButton.Enabled || editButton.Enabled);

			control.ExcProcess(2);
			Assert.Equal(2, control.Status());
			Assert.True(saveItem.Enabled && cancelItem.Enabled && saveButton.Enabled && cancelButton.Enabled);
			Assert.False(newItem.Enabled || editItem.Enabled || printItem.Enabled);

			control.ExcProcess(9);
			Assert.Equal(9, control.Status());
			Assert.True(saveItem.Enabled && cancelItem.Enabled);
			Assert.False(newItem.Enabled);

			// A control built without items still tracks its status.
			control = new FrmModuleContral();
			control.ExcProcess(2);
			Assert.Equal(2, control.Status());
		}

		[Fact]
		public void NoticeShowsItsTextAndPictureAndClosesOnItsButton()
		{
			// The label shows the text trimmed.
			DisplayInfo info = new DisplayInfo("  服务期限已到 ");
			info.Show();
			Pump(100);
			Assert.Equal("服务期限已到", Find<Label>(info, "lblDisplay").Text);
			Assert.NotNull(Find<PictureBox>(info, "pictureBox1").Image);
			Find<Button>(info, "btnClose").PerformClick();
			Pump(100);
			Assert.False(info.Visible);
		}

		[Fact]
		public void LogViewerShowsTheLoggedException()
		{
			// The log file is deleted first so that the empty viewer case holds.
			File.Delete(LogHandler.Instance().LogFile);
			using (DlgLogProcess empty = new DlgLogProcess())
				Assert.Equal("", Find<TextBox>(empty, "txtContent").Text);

			LogHandler.Instance().LogException(new Exception("disk full"));
			try
			{
				using (DlgLogProcess viewer = new DlgLogProcess())
					Assert.Contains("disk full", Find<TextBox>(viewer, "txtContent").Text);
			}
			finally
			{
				File.Delete(LogHandler.Instance().LogFile);
			}
		}

		[Fact]
		public void WaitDialogMovesItsBarUntilClosed()
		{
			DlgWait wait = new DlgWait();
			ProgressBar bar = Find<ProgressBar>(wait, "progressBar1");
			wait.Show();
			Pump(1000);
			// The bar must move within a second of Show.
			Assert.True(bar.Value > 0);
			wait.Close();
			Pump(200);
			// After Close the value is sampled and must stay the same for 300 ms, so updates must
			// stop with the dialog.
			int value = bar.Value;
			Pump(300);
			Assert.Equal(value, bar.Value);
		}
	}
}
