using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace TheCounter.Tests
{
	/// <summary>
	/// Drives the real MainForm as its users do: images that the test makes, the form's own
	/// handlers called with the arguments a click, key or menu choice gives them.
	/// </summary>
	static class Harness
	{
		const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		/// <summary>Forgets every stored setting; the tests' registry is their own (tests.runsettings).</summary>
		public static void ClearSettings()
		{
			Registry.CurrentUser.CreateSubKey("Software").DeleteSubKeyTree("TheCounter", false);
		}

		public static string Folder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "TheCounter.Tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>Writes a bitmap of one colour, as BMP unless format says otherwise; paint may change pixels before it is saved.</summary>
		public static string Image(string dir, string name, int width, int height, Color color, Action<Bitmap> paint = null, System.Drawing.Imaging.ImageFormat format = null)
		{
			string file = Path.Combine(dir, name);
			using (Bitmap bmp = new Bitmap(width, height))
			{
				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.Clear(color);
				}
				if (paint != null)
				{
					paint(bmp);
				}
				bmp.Save(file, format ?? System.Drawing.Imaging.ImageFormat.Bmp);
			}
			return file;
		}

		/// <summary>
		/// Columns alternate between (50,60,70) on even x and (10,20,30) on odd x, so the colour
		/// statistics of any region are known.
		/// </summary>
		public static string Stripes(string dir, string name)
		{
			return Image(dir, name, 400, 300, Color.FromArgb(10, 20, 30), delegate(Bitmap bmp)
			{
				for (int x = 0; x < bmp.Width; x += 2)
				{
					for (int y = 0; y < bmp.Height; y++)
					{
						bmp.SetPixel(x, y, Color.FromArgb(50, 60, 70));
					}
				}
			});
		}

		/// <summary>As Main and the Open dialog do: the chosen files, then the form shown.</summary>
		public static MainForm Open(params string[] files)
		{
			MainForm form = new MainForm();
			OpenFileDialog dialog = (OpenFileDialog)Get(form, "openFileDialog1");
			typeof(FileDialog).GetField("fileNames", All).SetValue(dialog, files);
			Set(form, "fileNo", 0);
			form.Show();
			Application.DoEvents();
			return form;
		}

		/// <summary>File > Open through the real dialog: the name typed and Open pressed, or Cancel pressed where file is null.</summary>
		public static void OpenAgain(MainForm form, string file)
		{
			WhileModal(() => Click(form, "MenuItemOpenClick"), Choose(form, file));
		}

		/// <summary>What OpenAgain does in the Open dialog, for a dialog that comes up among other windows.</summary>
		public static Action<Form> Choose(MainForm form, string file)
		{
			FileDialog dialog = (FileDialog)Get(form, "openFileDialog1");
			Func<string, object> part = name => typeof(FileDialog).GetField(name, All).GetValue(dialog);
			return shown =>
			{
				// Mono's dialog draws the images' thumbnails on a thread that waits for this one while it
				// holds a lock, and closing the dialog takes that lock: it is taken here first, letting
				// that thread's drawing through, so that the dialog closes without waiting for it.
				object thumbnails = Get(part("mwfFileView"), "thumbCreator");
				object busy = thumbnails == null ? null : Get(thumbnails, "lockobject");
				while (busy != null && !System.Threading.Monitor.TryEnter(busy))
				{
					Application.DoEvents();
				}
				if (file != null)
				{
					((ComboBox)part("fileNameComboBox")).Text = file;
				}
				((Button)part(file != null ? "openSaveButton" : "cancelButton")).PerformClick();
				if (busy != null)
				{
					System.Threading.Monitor.Exit(busy);
				}
			};
		}

		public static void Close(MainForm form)
		{
			form.Close();
			((System.Timers.Timer)Get(form, "timer1")).Enabled = false;
			form.Dispose();
		}

		public static object Get(object target, string name)
		{
			FieldInfo field = target.GetType().GetField(name, All);
			return field != null ? field.GetValue(target) : target.GetType().GetProperty(name, All).GetValue(target, null);
		}

		public static void Set(object target, string property, object value)
		{
			target.GetType().GetProperty(property, All).SetValue(target, value, null);
		}

		public static object Call(object target, string name, params object[] args)
		{
			Type[] types = Array.ConvertAll(args, a => a.GetType());
			return target.GetType().GetMethod(name, All, null, types, null).Invoke(target, args);
		}

		/// <summary>A menu choice or button click.</summary>
		public static void Click(MainForm form, string handler)
		{
			Call(form, handler, form, EventArgs.Empty);
			Application.DoEvents();
		}

		/// <summary>Clicks a mouse button on the picture at image point (x,y), at real size.</summary>
		public static void Mouse(MainForm form, MouseButtons button, int x, int y)
		{
			Drag(form, button, x, y, x, y);
		}

		/// <summary>Presses a mouse button at one image point and releases it at another, at real size.</summary>
		public static void Drag(MainForm form, MouseButtons button, int x, int y, int toX, int toY)
		{
			Call(form, "PictureBox1MouseDown", Get(form, "pictureBox1"), new MouseEventArgs(button, 1, x, y, 0));
			Call(form, "PictureBox1MouseMove", Get(form, "pictureBox1"), new MouseEventArgs(button, 0, toX, toY, 0));
			Call(form, "PictureBox1MouseUp", Get(form, "pictureBox1"), new MouseEventArgs(button, 1, toX, toY, 0));
		}

		/// <summary>
		/// On the Measure tab: a right click starts the outline at the first point, left clicks add
		/// the others, a right click closes it.
		/// </summary>
		public static void Outline(MainForm form, params int[] xy)
		{
			Mouse(form, MouseButtons.Right, xy[0], xy[1]);
			for (int i = 2; i < xy.Length; i += 2)
			{
				Mouse(form, MouseButtons.Left, xy[i], xy[i + 1]);
			}
			Mouse(form, MouseButtons.Right, xy[0], xy[1]);
		}

		public static string[] Items(MainForm form, string listBox)
		{
			ListBox list = (ListBox)Get(form, listBox);
			string[] items = new string[list.Items.Count];
			list.Items.CopyTo(items, 0);
			return items;
		}

		/// <summary>
		/// Runs open, which shows modal windows one after another, and hands each window to the
		/// next of acts as soon as it is shown; the window is closed afterwards if act left it open.
		/// </summary>
		public static void WhileModal(Action open, params Action<Form>[] acts)
		{
			Timer timer = new Timer();
			timer.Interval = 50;
			int next = 0;
			Form last = null;
			timer.Tick += delegate
			{
				foreach (Form shown in Application.OpenForms)
				{
					if (shown.Modal && shown.Visible && (last == null || !last.Visible))
					{
						acts[next++](shown);
						if (shown.Visible)
						{
							shown.Close();
						}
						last = shown;
						if (next == acts.Length)
						{
							timer.Stop();
						}
						return;
					}
				}
			};
			timer.Start();
			open();
			timer.Dispose();
		}
	}
}
