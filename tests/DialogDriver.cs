using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Priveren.InstallUtils.Tests
{
	/// <summary>
	/// Drives a page as a user would: a WinForms timer on the showing thread waits for the open
	/// form, then the test sets its controls and clicks a button.
	/// </summary>
	public static class DialogDriver
	{
		/// <summary>
		/// Runs show on this thread and hands the first visible open form of type T to act. A
		/// failure inside act, or a page still open after 30 seconds, closes the open forms with
		/// Abort and fails the test once show returns.
		/// </summary>
		public static TResult Run<T, TResult>(Func<TResult> show, Action<T> act) where T : Form
		{
			Exception failure = null;
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				if (form == null)
					return;
				timer.Stop();
				try
				{
					act(form);
				}
				catch (Exception ex)
				{
					failure = ex;
					AbortOpenForms();
				}
			};
			Timer watchdog = new Timer();
			watchdog.Interval = 30000;
			watchdog.Tick += delegate
			{
				watchdog.Stop();
				failure = new TimeoutException("the page was still open after 30 seconds");
				AbortOpenForms();
			};
			timer.Start();
			watchdog.Start();
			TResult result;
			try
			{
				result = show();
			}
			finally
			{
				timer.Stop();
				timer.Dispose();
				watchdog.Stop();
				watchdog.Dispose();
			}
			if (failure != null)
				throw new Exception("driving the page failed", failure);
			return result;
		}

		private static void AbortOpenForms()
		{
			foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				form.DialogResult = DialogResult.Abort;
		}

		/// <summary>
		/// Finds a control of the form by name, at any depth.
		/// </summary>
		public static TControl Get<TControl>(Form form, string strName) where TControl : Control
		{
			Control[] found = form.Controls.Find(strName, true);
			Assert.True(found.Length > 0, "no control " + strName);
			return (TControl)found[0];
		}

		/// <summary>
		/// Clicks a control by raising its Click, as a mouse click does.
		/// </summary>
		public static void Click(Control control)
		{
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
		}

		public static void Click(Form form, string strName)
		{
			Click(Get<Control>(form, strName));
		}

		/// <summary>
		/// Types each text into the focused box, pressing Tab between them as a user does: the key
		/// goes through the focused control's key handling to the page's tab order.
		/// </summary>
		public static void TypeWithTabs(Form form, params string[] texts)
		{
			for (int i = 0; i < texts.Length; i++)
			{
				if (i > 0)
				{
					Message msgTab = Message.Create(form.ActiveControl.Handle, 0x0100 /* WM_KEYDOWN */, (IntPtr)Keys.Tab, IntPtr.Zero);
					form.ActiveControl.PreProcessMessage(ref msgTab);
				}
				((TextBoxBase)form.ActiveControl).SelectedText = texts[i];
			}
		}

		/// <summary>
		/// Answers the next message box with the button of that caption and returns its text
		/// through the holder; call before the click that opens it.
		/// </summary>
		public static MessageBoxAnswer AnswerMessageBox(string strButton)
		{
			MessageBoxAnswer answer = new MessageBoxAnswer();
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name.Contains("MessageBox"));
				if (box == null)
					return;
				timer.Stop();
				timer.Dispose();
				answer.Title = box.Text;
				answer.Shown = true;
				// Mono's message box draws its text itself and keeps it in msgbox_text.
				FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
				answer.Text = (text == null) ? "" : (string)text.GetValue(box);
				Button button = box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == strButton);
				button.PerformClick();
			};
			timer.Start();
			return answer;
		}

		/// <summary>
		/// Hands the folder or file chooser that the next click opens (Mono's CommonDialog form) to act.
		/// </summary>
		public static void OnChooser(Action<Form> act)
		{
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				Form chooser = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "DialogForm");
				if (chooser == null)
					return;
				timer.Stop();
				timer.Dispose();
				act(chooser);
			};
			timer.Start();
		}

		public static void ClickButton(Form form, string strText)
		{
			form.Controls.OfType<Button>().First(b => b.Text == strText).PerformClick();
		}

		public class MessageBoxAnswer
		{
			public bool Shown;
			public string Title = "";
			public string Text = "";
		}
	}
}
