using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Priveren.InstallUtils.Tests
{
	public class TemplateTests
	{
		[Fact]
		public void ProgressPageNextWritesResult()
		{
			string strFile = Path.GetTempFileName();
			DialogDriver.Run<Dlg1ProgressBar, int>(() =>
			{
				DlgFunctions.Helper_ShowDlgThread("DialogToShow=1ProgressBar|File1=" + strFile + "|Heading=Wait|StaticText1=Copying");
				return 0;
			}, dlg => DialogDriver.Click(dlg, "button_Next"));
			Assert.Equal("DialogThreadResult=1", File.ReadAllText(strFile).Trim());
		}

		[Fact]
		public void CancelNoKeepsPageOpen()
		{
			string strFile = Path.GetTempFileName();
			DialogDriver.MessageBoxAnswer answer = null;
			DialogDriver.Run<Dlg1ProgressBar, int>(() =>
			{
				DlgFunctions.Helper_ShowDlgThread("DialogToShow=1ProgressBar|File1=" + strFile + "|Title_WindowClosing=Quit?");
				return 0;
			}, dlg =>
			{
				answer = DialogDriver.AnswerMessageBox("No");
				DialogDriver.Click(dlg, "linkLabel_Cancel");
				Assert.True(dlg.Visible);
				DialogDriver.Click(dlg, "button_Back");
			});
			Assert.True(answer.Shown);
			Assert.Equal("Quit?", answer.Title);
			Assert.Equal("DialogThreadResult=12", File.ReadAllText(strFile).Trim());
		}
	}
}
