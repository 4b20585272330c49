using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace LogFile
{
	/// <summary>
	///	This class has support for writing logs to files, writing to TextBox and RichTextBox.
	/// </summary>
	public class LogFileClass
	{
		#region My variables

		private static Thread errorThread;
			
		/// <summary>
		///	If property is set to TRUE then the file Log *.txt is created in the Application folder\Log Files.
		/// </summary>
		public static bool useLogFiles;

		/// <summary>
		///	Set in days how long the log files should be kept in the memory.
		///	Old files can only be deleted with eraseLogFilesOlderThen while this is greater than 0. 0 is set by default that means old files are never deleted.
		/// </summary>
		public static int eraseLogFilesOlder;

		private struct error
		{
			public string message;
			public string messageType;
			public DateTime time;

			public error(string message, string messageType, DateTime time)
			{
				this.message = message;
				this.messageType = messageType;
				this.time = time;
			}
		}

		private static List<error> errors = new List<error>();


		#endregion My variables

		#region My methods

		/// <summary>
		/// Pads a value to two digits, so 7 becomes "07" and 12 stays "12". It assumes a value of 0
		/// or more.
		/// </summary>
		private static string formatTimeComponent(int comp)
		{
			if (comp < 10)
				return "0" + comp;
			else
				return comp.ToString();
		}
		
		/// <summary>
		/// Reads DateTime.Now once for each part, so a call made across a second or minute boundary
		/// can mix parts from two readings.
		/// </summary>
		private static string getTime()
		{
			return formatTimeComponent(DateTime.Now.Hour) +
				":" +
				formatTimeComponent(DateTime.Now.Minute) +
				":" +
				formatTimeComponent(DateTime.Now.Second);
		}

		private static string getTime(DateTime time)
		{
			return formatTimeComponent(time.Hour) + 
				":" + 
				formatTimeComponent(time.Minute) + 
				":" + 
				formatTimeComponent(time.Second);
		}

		#endregion My methods

		#region Methods set to access from outside

		/// <summary>
		///	Write message in file in format D/M/YYY (directory of the application + \Log Files\Log Date.txt).
		/// </summary>
		/// <param name="message">A literal String that specifies a message to be written in file.</param>
		public static void writeLogFile(string message)
		{
			// Empty messages are dropped. A null message throws here, before the try block, so it
			// is not queued for retry.
			if (useLogFiles && message.Length != 0)
			{
				if (!Directory.Exists(Application.StartupPath + @"\Log Files"))
					Directory.CreateDirectory(Application.StartupPath + @"\Log Files");

				lock (errors)
				try
				{
					// While the retry thread is alive, a new message is queued instead of written,
					// so it lands in the file after the messages that failed earlier and the order
					// is kept.
					if (errorThread != null && errorThread.IsAlive)
					{
						errors.Add(new error(message, "", DateTime.Now));
					}
					else
					{
						StreamWriter writer;

						if (File.Exists(Application.StartupPath + @"\Log Files\Log " + DateTime.Today.Day + "." + DateTime.Today.Month + "." + DateTime.Today.Year + ".txt"))
						{
							using (writer = File.AppendText(Application.StartupPath + @"\Log Files\Log " + DateTime.Today.Day + "." + DateTime.Today.Month + "." + DateTime.Today.Year + ".txt"))
							{
								writer.WriteLine(getTime() + " " + message);
								writer.Close();
							}
						}
						else
						{
							using (writer = File.CreateText(Application.StartupPath + @"\Log Files\Log " + DateTime.Today.Day + "." + DateTime.Today.Month + "." + DateTime.Today.Year + ".txt"))
							{
								writer.WriteLine(getTime() + " " + message);
								writer.Close();
							}
						}
					}
				}
				catch
				{
					// A failed write is queued with the time of the call, so the retried line
					// still shows when the message was logged, not when it was finally written.
					errors.Add(new error(message, "", DateTime.Now));

					// Only one retry thread is started at a time; later failures just add to the
					// queue it is already draining.
					if (errorThread == null || !errorThread.IsAlive)
					{
						errorThread = new Thread(writeError);
						errorThread.Start();
					}
				}				
			}
		}

		/// <summary>
		///	Write message and message type in file in format D/M/YYY (directory of the application + \Log Files\Log Date.txt).
		/// </summary>
		/// <param name="message">A literal String that specifies a message to be written in file.</param>
		/// <param name="messageType">A literal String that specifies a message type to be written in file.</param>
		public static void writeLogFile(string message, string messageType)
		{
			if (useLogFiles && message.Length != 0)
			{
				if (!Directory.Exists(Application.StartupPath + @"\Log Files"))
					Directory.CreateDirectory(Application.StartupPath + @"\Log Files");

				lock (errors)
				try
				{
					if (errorThread != null && errorThread.IsAlive)
					{
						errors.Add(new error(message, messageType, DateTime.Now));
					}
					else
					{
						StreamWriter writer;

						if (File.Exists(Application.StartupPath + @"\Log Files\Log " + DateTime.Today.Day + "." + DateTime.Today.Month + "." + DateTime.Today.Year + ".txt"))
						{
							using (writer = File.AppendText(Application.StartupPath + @"\Log Files\Log " + DateTime.Today.Day + "." + DateTime.Today.Month + "." + DateTime.Today.Year + ".txt"))
							{
								// The type line is followed by "\n\r" and the line terminator, and
								// the message comes on the next line after nine spaces. The nine
								// spaces match the width of "HH:mm:ss " in the line above.
								writer.WriteLine("{0} {1}\n\r", getTime(), messageType);
								writer.Write("         {0}", message);
								writer.WriteLine();
								writer.Close();
							}
						}
						else
						{
							using (writer = File.CreateText(Application.StartupPath + @"\Log Files\Log " + DateTime.Today.Day + "." + DateTime.Today.Month + "." + DateTime.Today.Year + ".txt"))
							{
								writer.WriteLine("{0} {1}\n\r", getTime(), messageType);
								writer.Write("         {0}", message);
								writer.WriteLine();
								writer.Close();
							}
						}
					}
				}
				catch
				{
					errors.Add(new error(message, messageType, DateTime.Now));

					if (errorThread == null || !errorThread.IsAlive)
					{
						errorThread = new Thread(writeError);
						errorThread.Start();
					}
				}
			}
		}

		private static void writeError()
		{
			// The loop keeps retrying the first queued message until it is written. It never gives
			// up on a message, so a write that keeps failing keeps this thread running. RemoveAt
			// runs only after a successful write, so a failed message stays first in the queue.
			while (true)
			{
				// The end is decided under the writers' lock and errorThread is cleared there, so a
				// message queued meanwhile is either taken by this loop or written by its caller.
				lock (errors)
				{
					if (errors.Count == 0)
					{
						errorThread = null;
						break;
					}
				}
				try
				{
					// An empty messageType marks a message logged without a type, which is written
					// as a single line. Any other value uses the two-line layout with the type on
					// the first line.
					if (errors[0].messageType == "")
						writeLogFile(errors[0].message, errors[0].time);
					else
						writeLogFile(errors[0].message, errors[0].messageType, errors[0].time);
					lock (errors) errors.RemoveAt(0);
				}
				catch
				{

				}
			}
			// The thread runs this method itself, so this ends the thread once the queue is empty.
			Thread.CurrentThread.Abort();
		}

		/// <summary>
		/// Used only by the retry thread to write a queued message with its original time. It has
		/// no try/catch so that a failure reaches writeError, which then keeps the message queued.
		/// The file name still uses today's date, so a message retried after midnight goes into the
		/// next day's file.
		/// </summary>
		private static void writeLogFile(string message, string messageType, DateTime time)
		{
			if (useLogFiles && message.Length != 0)
			{
				if (!Directory.Exists(Application.StartupPath + @"\Log Files"))
					Directory.CreateDirectory(Application.StartupPath + @"\Log Files");

				StreamWriter writer;

				if (File.Exists(Application.StartupPath + @"\Log Files\Log " + DateTime.Today.Day + "." + DateTime.Today.Month + "." + DateTime.Today.Year + ".txt"))
				{
					using (writer = File.AppendText(Application.StartupPath + @"\Log Files\Log " + DateTime.Today.Day + "." + DateTime.Today.Month + "." + DateTime.Today.Year + ".txt"))
					{
						writer.WriteLine("{0} {1}\n\r", getTime(time), messageType);
						writer.Write("         {0}", message);
						writer.WriteLine();
						writer.Close();
					}
				}
				else
				{
					using (writer = File.CreateText(Application.StartupPath + @"\Log Files\Log " + DateTime.Today.Day + "." + DateTime.Today.Month + "." + DateTime.Today.Year + ".txt"))
					{
						writer.WriteLine("{0} {1}\n\r", getTime(time), messageType);
						writer.Write("         {0}", message);
						writer.WriteLine();
						writer.Close();
					}
				}
			}
		}

		/// <summary>
		/// Retry form for messages that were logged without a type. It writes the same single-line
		/// layout as writeLogFile(string).
		/// </summary>
		private static void writeLogFile(string message, DateTime time)
		{
			if (useLogFiles && message.Length != 0)
			{
				if (!Directory.Exists(Application.StartupPath + @"\Log Files"))
					Directory.CreateDirectory(Application.StartupPath + @"\Log Files");

				StreamWriter writer;

				if (File.Exists(Application.StartupPath + @"\Log Files\Log " + DateTime.Today.Day + "." + DateTime.Today.Month + "." + DateTime.Today.Year + ".txt"))
				{
					using (writer = File.AppendText(Application.StartupPath + @"\Log Files\Log " + DateTime.Today.Day + "." + DateTime.Today.Month + "." + DateTime.Today.Year + ".txt"))
					{
						writer.WriteLine("{0} {1}", getTime(time), message);
						writer.Close();
					}
				}
				else
				{
					using (writer = File.CreateText(Application.StartupPath + @"\Log Files\Log " + DateTime.Today.Day + "." + DateTime.Today.Month + "." + DateTime.Today.Year + ".txt"))
					{
						writer.WriteLine("{0} {1}", getTime(time), message);
						writer.Close();
					}
				}
			}
		}

		/// <summary>
		///	Write exception and message type in file in format D/M/YYY (directory of the application + \Log Files\Log Date.txt)
		/// </summary>
		/// <param name="error">The exception that is the cause of the current exception.</param>
		/// <param name="messageType">A literal String that specifies the type of message to be written in file.</param>
		public static void writeLogFile(Exception error, string messageType)
		{
			if (useLogFiles && error != null)
			{
				if (!Directory.Exists(Application.StartupPath + @"\Log Files"))
					Directory.CreateDirectory(Application.StartupPath + @"\Log Files");

				StreamWriter writer;

				// Only one level of InnerException is added. Deeper inner exceptions and the stack
				// trace are not written.
				String errorMessage = error.Message;
				if (error.InnerException != null)
					errorMessage = errorMessage + Environment.NewLine + error.InnerException.Message;

				lock (errors)
				try
				{
					if (errorThread != null && errorThread.IsAlive)
					{
						errors.Add(new error(errorMessage, messageType, DateTime.Now));
					}
					else
					{
						if (File.Exists(Application.StartupPath + @"\Log Files\Log " + DateTime.Today.Day + "." + DateTime.Today.Month + "." + DateTime.Today.Year + ".txt"))
						{
							using (writer = File.AppendText(Application.StartupPath + @"\Log Files\Log " + DateTime.Today.Day + "." + DateTime.Today.Month + "." + DateTime.Today.Year + ".txt"))
							{
								writer.WriteLine("{0} {1}\n\r", getTime(), messageType);
								writer.Write("         {0}", errorMessage);
								writer.WriteLine();
								writer.Close();
							}
						}
						else
						{
							using (writer = File.CreateText(Application.StartupPath + @"\Log Files\Log " + DateTime.Today.Day + "." + DateTime.Today.Month + "." + DateTime.Today.Year + ".txt"))
							{
								writer.WriteLine("{0} {1}\n\r", getTime(), messageType);
								writer.Write("         {0}", errorMessage);
								writer.WriteLine();
								writer.Close();
							}
						}
					}
				}
				catch
				{
					errors.Add(new error(errorMessage, messageType, DateTime.Now));

					if (errorThread == null || !errorThread.IsAlive)
					{
						errorThread = new Thread(writeError);
						errorThread.Start();
					}
				}
			}
		}

		/// <summary>
		///	Write exception and no message type in file in format D/M/YYY (directory of the application + \Log Files\Log Date.txt).
		/// </summary>
		/// <param name="error">The exception that is the cause of the current exception.</param>
		public static void writeLogFile(Exception error)
		{
			if (useLogFiles && error != null)
			{
				if (!Directory.Exists(Application.StartupPath + @"\Log Files"))
					Directory.CreateDirectory(Application.StartupPath + @"\Log Files");

				String errorMessage = error.Message;
				if (error.InnerException != null)
					errorMessage = errorMessage + Environment.NewLine + error.InnerException.Message;

				lock (errors)
				try
				{
					if (errorThread != null && errorThread.IsAlive)
					{
						errors.Add(new error(errorMessage, "", DateTime.Now));
					}
					else
					{
						StreamWriter writer;

						if (File.Exists(Application.StartupPath + @"\Log Files\Log " + DateTime.Today.Day + "." + DateTime.Today.Month + "." + DateTime.Today.Year + ".txt"))
						{
							using (writer = File.AppendText(Application.StartupPath + @"\Log Files\Log " + DateTime.Today.Day + "." + DateTime.Today.Month + "." + DateTime.Today.Year + ".txt"))
							{
								writer.WriteLine("{0} {1}", getTime(), errorMessage);
								writer.Close();
							}
						}
						else
						{
							using (writer = File.CreateText(Application.StartupPath + @"\Log Files\Log " + DateTime.Today.Day + "." + DateTime.Today.Month + "." + DateTime.Today.Year + ".txt"))
							{
								writer.WriteLine("{0} {1}", getTime(), errorMessage);
								writer.Close();
							}
						}
					}
				}
				catch
				{
					errors.Add(new error(errorMessage, "", DateTime.Now));

					if (errorThread == null || !errorThread.IsAlive)
					{
						errorThread = new Thread(writeError);
						errorThread.Start();
					}
				}				
			}
		}

		/// <summary>
		///	Write message and date to TextBox.
		/// </summary>
		/// <param name="message">A literal String that specifies the message to write to a TextBox.</param>
		/// <param name="tb">A TextBox.</param>
		public static void writeTextBox(string message, TextBox tb)
		{
			if (message.Length != 0)
			{
				string[] messageArray = message.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
				string timeText = getTime();
				Graphics graphics = tb.CreateGraphics();
				SizeF timeSize = graphics.MeasureString(timeText, tb.Font);
				SizeF spaceSize = graphics.MeasureString(" ", tb.Font);
				graphics.Dispose();
				// The indent is the number of spaces that roughly fills the pixel width of the
				// time text in the box's font. Continuation lines then line up under the message
				// even with a proportional font; for example, a time 48 px wide and a 4 px space
				// give 12 spaces.
				string indent = new string(' ', (int)Math.Round((double)timeSize.Width / (double)spaceSize.Width));
				// The text starts with a line break, so an empty box shows a blank first line.
				// Setting Text rebuilds the whole contents on every call.
				tb.Text += Environment.NewLine + timeText + " " + messageArray[0];
				for (int i = 1; i < messageArray.Length; i++)
				{
					tb.Text += Environment.NewLine + indent + " " + messageArray[i];
				}
				tb.SelectionStart = tb.Text.Length;
				tb.ScrollToCaret();
				tb.Refresh();
			}
		}

		/// <summary>
		///	Write message, message type and date to TextBox.
		/// </summary>
		/// <param name="message">A literal String that specifies a message to write to a TextBox.</param>
		/// <param name="messageType">A literal String that specifies a message type to write to a TextBox.</param>
		/// <param name="tb">A TextBox.</param>
		public static void writeTextBox(string message, string messageType, TextBox tb)
		{
			if (message.Length != 0)
			{
				string[] messageArray = message.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
				string timeText = getTime();
				tb.Text += Environment.NewLine + timeText + " " + messageType;
				for (int i = 0; i < messageArray.Length; i++)
				{
					// Here the indent counts characters, not pixels, which lines up exactly only
					// in a fixed-width font. The type goes on the first line and every line of the
					// message goes below it.
					tb.Text += Environment.NewLine + new string(' ', timeText.Length + 1) + messageArray[i];
				}
				tb.SelectionStart = tb.Text.Length;
				tb.ScrollToCaret();
				tb.Refresh();
			}
		}

		private delegate void toRTB(RichTextBox tb, string message);

		private static void writeToRTB_my(RichTextBox tb, string message)
		{
			// This form adds no timestamp, trims the message and appends the line break after it.
			// That is unlike writeToRTB2, which puts the line break before the text.
			tb.AppendText(message.Trim() + Environment.NewLine);
			tb.SelectionStart = tb.Text.Length;
			tb.ScrollToCaret();
			tb.Refresh();
		}

		private static void writeToRTB(RichTextBox tb, string message)
		{
			string[] messageArray = message.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
			string timeText = getTime();
			Graphics graphics = tb.CreateGraphics();
			SizeF timeSize = graphics.MeasureString(timeText, tb.Font);
			SizeF spaceSize = graphics.MeasureString(" ", tb.Font);
			graphics.Dispose();
			string indent = new string(' ', (int)Math.Round((double)timeSize.Width / (double)spaceSize.Width));
			tb.Text += Environment.NewLine + timeText + " " + messageArray[0];
			for (int i = 1; i < messageArray.Length; i++)
			{
				tb.Text += Environment.NewLine + indent + " " + messageArray[i];
			}
			tb.SelectionStart = tb.Text.Length;
			tb.ScrollToCaret();
			tb.Refresh();
		}

		/// <summary>
		///	Write message and date to RichTextBox.
		/// </summary>
		/// <param name="message">A literal String that specifies a message to write to a RichTextBox.</param>
		/// <param name="tb">A RichTextBox.</param>
		public static void writeRTextBox(string message, RichTextBox tb)
		{
			if (message.Length != 0)
			{
				// A RichTextBox may only be changed on the thread that created it, so calls from
				// other threads are marshalled through Invoke, which waits until the write is
				// done.
				if (tb.InvokeRequired)
					tb.Invoke(new toRTB(writeToRTB_my), new object[] { tb, message });
				else writeToRTB_my(tb, message);
			}
		}

		private delegate void toRTB2(RichTextBox tb, string message, string messageType);

		/// <summary>
		/// This runs without an Invoke check, so it must be called on the control's UI thread;
		/// writeRTextBox does this check before calling it.
		/// </summary>
		public static void writeToRTB2(RichTextBox tb, string message, string messageType)
		{
			string[] messageArray = message.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
			string timeText = getTime();
			tb.Text += Environment.NewLine + timeText + " " + messageType;
			for (int i = 0; i < messageArray.Length; i++)
			{
				tb.Text += Environment.NewLine + new string(' ', timeText.Length + 1) + messageArray[i];
			}
			tb.SelectionStart = tb.Text.Length;
			tb.ScrollToCaret();
			tb.Refresh();
		}

		/// <summary>
		///	Write message, message type and date to RichTextBox.
		/// </summary>
		/// <param name="message">A literal String that specifies a message to write to a RichTextBox.</param>
		/// <param name="messageType">A literal String that specifies a message type to write to a RichTextBox.</param>
		/// <param name="tb">A RichTextBox.</param>
		public static void writeRTextBox(string message, string messageType, RichTextBox tb)
		{
			if (message.Length != 0)
			{
				if (tb.InvokeRequired)
					tb.Invoke(new toRTB2(writeToRTB2), new object[] { tb, message, messageType });
				else
					writeToRTB2(tb, message, messageType);
			}
		}

		/// <summary>
		///	Write message and date to TextBox and log file.
		/// </summary>
		/// <param name="messageLog">A literal String that specifies the message to write to a log file.</param>
		/// <param name="message">A literal String that specifies the message to write to a TextBox.</param>
		/// <param name="tb">A TextBox.</param>
		public static void writeToTextBoxAndLogFile(string messageLog, string message, TextBox tb)
		{
			// The box is written first; an exception there, for example from a null message, means
			// the log file is never written.
			writeTextBox(message, tb);
			writeLogFile(messageLog);
		}

		/// <summary>
		///	Write message, message type and date to TextBox and log file.
		/// </summary>
		/// <param name="messageLog">A literal that specifies the message to write to a log file.</param>
		/// <param name="messageTypeLog">A literal String that specifies the message type to write to a log file.</param>
		/// <param name="message">A literal String that specifies the message to write to a TextBox.</param>
		/// <param name="tb">A TextBox.</param>
		public static void writeToTextBoxAndLogFile(string messageLog, string messageTypeLog, string message, TextBox tb)
		{
			writeTextBox(message, tb);
			writeLogFile(messageLog, messageTypeLog);
		}

		/// <summary>
		///	Write message and date to RichTextBox and log file.
		/// </summary>
		/// <param name="messageLog">A literal String that specifies the message to write to a log file.</param>
		/// <param name="message">A literal String that specifies the message to write to a RichTextBox.</param>
		/// <param name="tb">A RichTextBox.</param>
		public static void writeToRTextBoxAndLogFile(string messageLog, string message, RichTextBox tb)
		{
			writeRTextBox(message, tb);
			writeLogFile(messageLog);
		}

		/// <summary>
		///	Write message, message type and date to RichTextBox and log file.
		/// </summary>
		/// <param name="messageLog">A literal String that specifies the message to write to a log file.</param>
		/// <param name="messageTypeLog">A literal String that specifies the message type to write to a log file.</param>
		/// <param name="message">A literal String that specifies the message to write to a RichTextBox.</param>
		/// <param name="tb">A RichTextBox.</param>
		public static void writeToRTextBoxAndLogFile(string messageLog, string messageTypeLog, string message, RichTextBox tb)
		{
			writeRTextBox(message, tb);
			writeLogFile(messageLog, messageTypeLog);
		}

		/// <summary>
		///	Delete log files that are at least <paramref name="days"/> days old, provided eraseLogFilesOlder is greater than 0.
		/// </summary>
		/// <param name="days">How old log files in days should be to get deleted.</param>
		/// <returns>How many files have been deleted.</returns>
		public static int eraseLogFilesOlderThen(int days)
		{
			int count = 0;
			// Nothing is deleted and 0 is returned unless logging is on, eraseLogFilesOlder is
			// above 0 and the folder exists. The value of eraseLogFilesOlder only enables
			// deletion; the age limit comes from days.
			if (useLogFiles && eraseLogFilesOlder > 0 && Directory.Exists(Application.StartupPath + @"\Log Files"))
			{
				string[] logFiles = Directory.GetFiles(Application.StartupPath + @"\Log Files", "Log *.txt");
				string name;
				DateTime date;

				foreach (string file in logFiles)
				{
					name = Path.GetFileNameWithoutExtension(file);

					name = name.Substring(4);

					// The file name is "Log D.M.YYYY" without zero padding, so after dropping the
					// "Log " prefix the parts split on '.' are day, month and year, in that order.
					// A file matching "Log *.txt" that does not follow this pattern makes
					// Substring, Convert or the DateTime constructor throw, and the exception
					// leaves the method before the remaining files are checked.
					date = new DateTime(Convert.ToInt32(name.Split('.')[2]), Convert.ToInt32(name.Split('.')[1]), Convert.ToInt32(name.Split('.')[0]));

					date = date.AddDays(days);
								
					// A file is deleted once its date plus days is today or earlier. For example,
					// with days = 7 the file "Log 1.3.2020" gives 8.3.2020, so it is deleted from
					// 8 March onward. With days = 0 today's file is deleted as well.
					if (date.CompareTo(DateTime.Today) <= 0)
					{
						File.Delete(file);
						count++;
					}					
				}				
			}
			
			return count;
		}

		/// <summary>
		///	Current Log file.
		/// </summary>
		/// <returns>Path to the current Log file.</returns>
		public static string currentLogFilePath()
		{
			// This builds the same path as the write methods, so it names the file used for
			// today's messages. The file may not exist yet if nothing has been written today.
			return Application.StartupPath + @"\Log Files\Log " + DateTime.Today.Day + "." + DateTime.Today.Month + "." + DateTime.Today.Year + ".txt";
		}

		#endregion Methods set to access from outside
	}
}
