/*
 * Drives the main form through user scenarios, clicking its controls with PerformClick and calling
 * its methods directly. Modal dialogs would block a test, so Answer polls for them on a WinForms
 * timer while the action runs, applies scripted answers in order and records each dialog's text in
 * dialogs for later assertions. Each test logs to a unique temporary file, and Dispose removes
 * that file, its save-as copy and the form. Settings persist across tests through the shared
 * settings instance, so tests set the values they depend on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Dogagan_Note.Tests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so path and dialogs start fresh each time and
	/// Dispose runs after each test.
	/// </summary>
	public class FormTests : IDisposable
	{
		private const string NotStarted = "計時が開始されていません";
		private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
		private readonly List<string> dialogs = new List<string>();
		private Form1 form;

		public void Dispose()
		{
			// form stays null if a test never opened it; File.Delete does not throw when the file
			// is missing.
			form?.Dispose();
			File.Delete(path);
			File.Delete(path + ".as.txt");
		}

		// The main window as Form1.Main hands it to Application.Run.
		private Form1 Open()
		{
			// QuitWarnsOfUnsavedLogAndStoresTemplate relies on this returning a new form after the
			// previous one has been disposed.
			form = My.MyProject.Forms.Form1;
			form.Show();
			return form;
		}

		// Runs the action, answering in turn each modal dialog it opens (one too many is cancelled),
		// and records the text each dialog holds.
		private void Answer(Action action, params Action<Form>[] answers)
		{
			var answered = new List<Form>();
			// The tick fires through the message loop that a modal dialog runs, so it gets a
			// chance to act while action() is blocked inside that dialog on the same thread.
			using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
			{
				timer.Tick += (s, e) =>
				{
					// ToArray takes a snapshot because answering closes dialogs and changes
					// OpenForms; answered keeps a dialog that is still closing from being handled
					// twice.
					foreach (var dialog in Application.OpenForms.Cast<Form>().Where(d => d.Modal && d.Visible && !answered.Contains(d)).ToArray())
					{
						// Joins the dialog's non-public string fields with newlines, which is
						// where the tests look for its message text.
						dialogs.Add(string.Join("\n", dialog.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Select(f => f.GetValue(dialog)).OfType<string>()));
						answered.Add(dialog);
						// With two answers, the first dialog gets answers[0], the second gets
						// answers[1], and a third is cancelled.
						if (answered.Count <= answers.Length)
						{
							answers[answered.Count - 1](dialog);
						}
						else if (dialog.CancelButton != null)
						{
							dialog.CancelButton.PerformClick();
						}
						else
						{
							dialog.DialogResult = DialogResult.Cancel;
						}
					}
				};
				timer.Start();
				// The timer is disposed once action returns, so no dialog is answered after the
				// using block ends.
				action();
			}
		}

		private static Action<Form> Reply(DialogResult result)
		{
			return dialog => dialog.DialogResult = result;
		}

		private static Action<Form> SaveAs(string file)
		{
			return dialog =>
			{
				// Single throws unless exactly one combo box holds the default file name, which is
				// how the file-name field is found.
				dialog.Controls.OfType<ComboBox>().Single(box => box.Text == "新規ログファイル.txt").Text = file;
				dialog.AcceptButton.PerformClick();
			};
		}

		private void StartLogging()
		{
			// With sync assist off, starting shows only the file dialog, so a single answer is
			// enough.
			form.CB_VSA.Checked = false;
			Answer(form.LogStart.PerformClick, SaveAs(path));
		}

		private static void Press(Control box, char key)
		{
			// Calls the protected OnKeyPress through reflection to raise KeyPress handlers without
			// a real keystroke.
			typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new KeyPressEventArgs(key) });
		}

		private static void PumpUntil(Func<bool> done)
		{
			// Pumps messages for up to five seconds so Timer1 can tick; on timeout it returns
			// quietly and leaves the failure to the assertion that follows.
			for (var end = DateTime.Now.AddSeconds(5); !done() && DateTime.Now < end; Thread.Sleep(20))
			{
				Application.DoEvents();
			}
		}

		[Fact]
		public void StartUpgradesSettingsOnceAndShowsThem()
		{
			var settings = My.MySettingsProperty.Settings;
			// Saving with UpdateRequired true makes Open run its first-start path.
			settings.UpdateRequired = true;
			settings.offset = 12;
			settings.TextBox3 = "拍手";
			settings.TextBox5 = "";
			settings.VSA = true;
			settings.Save();
			Open();
			Assert.False(settings.UpdateRequired);
			Assert.Equal(12m, form.Offset.Value);
			Assert.Equal("拍手", form.TextBox3.Text);
			Assert.Equal("", form.TextBox5.Text);
			Assert.True(form.CB_VSA.Checked);
		}

		[Fact]
		public void StartLoggingAsksForFileAndSyncMomentThenWritesFirstLine()
		{
			Open();
			form.CB_VSA.Checked = true;
			form.Offset_min.Value = 600;
			form.Offset.Value = 5;
			// The file dialog comes first and the sync prompt second, hence dialogs[1]; 600
			// minutes plus 5 seconds gives 10:00:05.
			Answer(form.LogStart.PerformClick, SaveAs(path), Reply(DialogResult.OK));
			Assert.Contains("録画カウンタが10:00:05になる瞬間にOKを押してください。", dialogs[1]);
			Assert.Matches("^10:00:05\t.+\r\n$", form.Log.Text);
			Assert.True(File.Exists(path));
			Assert.Equal(path + " - 動画眼Note (未保存データ有り）", form.Text);
			Assert.Equal("一時停止(&B)", form.LogStart.Text);
			Assert.True(form.LogStop.Enabled);
			Assert.True(form.Timer1.Enabled);
		}

		[Fact]
		public void CounterShowsElapsedTimePlusOffset()
		{
			Open();
			form.Offset_min.Value = 1;
			form.Offset.Value = 5;
			StartLogging();
			// 1 minute plus a 5 second offset gives 001min. 05sec.; the regex allows seconds up to
			// 09 for timing slack.
			PumpUntil(() => form.Lbl_Counter.Text != "000min. 00sec.");
			Assert.Matches(@"^001min\. 0[5-9]sec\.$", form.Lbl_Counter.Text);
		}

		[Fact]
		public void PauseThenResumeWithSyncAssistRestartsFromOffset()
		{
			Open();
			StartLogging();
			Answer(form.LogStart.PerformClick, Reply(DialogResult.Yes));
			Assert.Equal("再開(&B)", form.LogStart.Text);
			Assert.False(form.Timer1.Enabled);
			form.CB_VSA.Checked = true;
			form.Offset.Value = 30;
			Answer(form.LogStart.PerformClick, Reply(DialogResult.OK));
			// With sync assist on, resuming restarts the counter at the 30 second offset rather
			// than at the elapsed time.
			Assert.Equal("000min. 30sec.", form.Lbl_Counter.Text);
			Assert.Equal("一時停止(&B)", form.LogStart.Text);
			Assert.True(form.Timer1.Enabled);
		}

		[Fact]
		public void ShortcutPhrasesAreLoggedAtTheCounter()
		{
			Open();
			StartLogging();
			form.TextBox1.Text = "開幕";
			form.Button2.PerformClick();
			form.TextBox6.Text = "拍手";
			Press(form.TextBox6, '\r');
			// No messages are pumped, so both entries carry 00:00:00.
			Assert.EndsWith("\r\n00:00:00\t開幕\r\n00:00:00\t拍手\r\n", form.Log.Text);
		}

		[Fact]
		public void UtteranceTakesLockedTimeOrElseTheCurrentOne()
		{
			Open();
			form.Offset.Value = 30;
			StartLogging();
			// Focusing the lock field captures the current time and moves focus to Memo1.
			form.Lockon_value1.Focus();
			Assert.Equal("00:00:00", form.Lockon_value1.Text);
			Assert.True(form.Memo1.Focused);
			form.Memo1.Text = "こんにちは";
			Press(form.Memo1, '\r');
			Assert.EndsWith("\r\n00:00:00\t発話「こんにちは」\r\n", form.Log.Text);
			Assert.Equal("", form.Lockon_value1.Text + form.Memo1.Text);
			PumpUntil(() => form.Lbl_Counter.Text != "000min. 00sec.");
			// Button8 clears the lock, so Button1 takes the live counter: the 30 second offset
			// plus a few seconds elapsed, which the regex limits to 30 to 34.
			form.Lockon_value1.Text = "00:00:00";
			form.Button8.PerformClick();
			Assert.Equal("", form.Lockon_value1.Text);
			form.Memo1.Text = "はい";
			form.Button1.PerformClick();
			Assert.Matches("\r\n00:00:3[0-4]\t発話「はい」\r\n$", form.Log.Text);
		}

		[Fact]
		public void MemoIsLoggedAtTheLockedTime()
		{
			Open();
			StartLogging();
			form.Lockon_value2.Focus();
			Assert.Equal("00:00:00", form.Lockon_value2.Text);
			Assert.True(form.Memo2.Focused);
			form.Memo2.Text = "場面転換";
			form.Button10.PerformClick();
			Assert.EndsWith("\r\n00:00:00\t場面転換\r\n", form.Log.Text);
			Assert.Equal("", form.Lockon_value2.Text + form.Memo2.Text);
		}

		[Fact]
		public void UndoRestoresTheLogBeforeTheLastEntry()
		{
			Open();
			StartLogging();
			var before = form.Log.Text;
			form.Button3.PerformClick();
			form.MenuItem7.PerformClick();
			Assert.Equal(before, form.Log.Text);
			Assert.False(form.MenuItem7.Enabled);
		}

		[Fact]
		public void SaveAndSaveAsWriteTheLog()
		{
			Open();
			// Saving before logging starts must not create a file under the default name in the
			// working directory.
			File.Delete("名称未設定");
			Answer(form.MenuItem2.PerformClick);
			Assert.False(File.Exists("名称未設定"));
			StartLogging();
			form.TextBox1.Text = "保存";
			// btn1 adds an entry so the log holds unsaved data; after the save the title loses its
			// unsaved marker.
			form.btn1();
			form.MenuItem2.PerformClick();
			Assert.Equal(form.Log.Text, File.ReadAllText(path));
			Assert.Equal(path + " - 動画眼Note", form.Text);
			form.btn1();
			Answer(form.MenuItem5.PerformClick, SaveAs(path + ".as.txt"));
			Assert.Equal(form.Log.Text, File.ReadAllText(path + ".as.txt"));
			Assert.Equal(path + ".as.txt - 動画眼Note", form.Text);
		}

		[Fact]
		public void StopSavesAndResetsForANewLog()
		{
			Open();
			form.CB_VSA.Checked = false;
			// No answers are given, so the file dialog is cancelled.
			Answer(form.LogStart.PerformClick);
			form.btn1();
			var log = form.Log.Text;
			// A single Yes leaves the save dialog that follows to be cancelled, and the test
			// expects the stop to be abandoned with the log and timer intact.
			Answer(form.LogStop.PerformClick, Reply(DialogResult.Yes));
			Assert.Equal(log, form.Log.Text);
			Assert.True(form.Timer1.Enabled);
			Answer(form.LogStop.PerformClick, Reply(DialogResult.Yes), SaveAs(path));
			Assert.Equal(log, File.ReadAllText(path));
			Assert.Equal("", form.Log.Text);
			Assert.Equal("000min. 00sec.", form.Lbl_Counter.Text);
			Assert.Equal("名称未設定 - 動画眼Note", form.Text);
			Assert.Equal("開始(&B)", form.LogStart.Text);
			Assert.False(form.LogStop.Enabled);
			Assert.False(form.Timer1.Enabled);
		}

		[Fact]
		public void QuitWarnsOfUnsavedLogAndStoresTemplate()
		{
			Open();
			StartLogging();
			form.TextBox4.Text = "退場";
			form.Offset.Value = 7;
			form.CB_VSA.Checked = true;
			// Cancelling the close prompt must keep the form open.
			Answer(form.Close, Reply(DialogResult.Cancel));
			Assert.False(form.IsDisposed);
			Answer(form.MenuItem3.PerformClick, Reply(DialogResult.Yes));
			Assert.Contains("ログが保存されていません。保存しますか？", dialogs.Last());
			Assert.Equal(form.Log.Text, File.ReadAllText(path));
			form.Dispose();
			// The reopened form must show the template values stored when the previous form quit.
			Open();
			Assert.Equal("退場", form.TextBox4.Text);
			Assert.Equal(7m, form.Offset.Value);
			Assert.True(form.CB_VSA.Checked);
		}

		[Fact]
		public void SyncAssistTurnsTheSecondsOffsetOnAndOff()
		{
			Open();
			form.CB_VSA.Checked = true;
			Assert.True(form.Offset.Enabled);
			form.CB_VSA.Checked = false;
			Assert.False(form.Offset.Enabled);
		}

		[Fact]
		public void TimecodeSplitsHoursMinutesSeconds()
		{
			Open();
			Assert.Equal("00:00:59", form.sec_to_minsec(59));
			Assert.Equal("00:01:00", form.sec_to_minsec(60));
			// 3725 seconds is 1 hour, 2 minutes and 5 seconds.
			Assert.Equal("01:02:05", form.sec_to_minsec(3725));
		}

		[Fact]
		public void EntriesBeforeLoggingStartsAreRefused()
		{
			Open();
			Answer(() =>
			{
				form.btn1();
				form.write_hatsuwa();
				form.write_memo();
			}, Reply(DialogResult.OK), Reply(DialogResult.OK), Reply(DialogResult.OK));
			// Each of the three entry calls must show the not-started message once and log
			// nothing.
			Assert.Equal(3, dialogs.Count(text => text.Contains(NotStarted)));
			Assert.Equal("", form.Log.Text);
			Assert.Equal("動画眼Note", form.Text);
		}
	}
}
