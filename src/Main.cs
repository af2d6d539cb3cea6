using System;
using System.Windows.Forms;

using VL1.Col;
using VL1.Helpers;
using VL1.Interface;
using VL1.Interface.Components.Prefs;
using VL1.Table;
using VL1.Interface.FullViews;
using VL1.Interface.SimpleViews;
using VL1.Rows;

namespace VL1
{
	#region class Main

	/// <summary>
	/// The Main application.
	/// </summary>
	public class Main
	{
		#region Fields
		
		/// <summary>
		/// The Collections.
		/// </summary>
		public Collections collections;
		
		/// <summary>
		/// The Preferences.
		/// </summary>
		public Prefs prefs;
		
		/// <summary>
		/// Reminders.
		/// </summary>
		public Reminders reminders;
		
		/// <summary>
		/// Reading Logs.
		/// </summary>
		public Logs readingLogs;
		
		/// <summary>
		/// Recommended titles.
		/// </summary>
		public Recommend recommend;
		
		/// <summary>
		/// The Reminder helper.
		/// </summary>
		public ReminderHelper reminderHelper;

		/// <summary>
		/// The registration.
		/// </summary>
		public Register register;
		
		#endregion
		#region Constructors and destructors
		
		/// <summary>
		/// Construct a new Main.
		/// </summary>
		public Main()
		{
			ColorHelper.colorTest();
			prefs = new Prefs();
			reminders = new Reminders();
			readingLogs = new Logs();
			
			// loadMain returns false both when main.vl is empty and when reading it throws. Either
			// way a fresh register, an empty recommend list and one open default collection take
			// the place of anything partly loaded.
			if (!loadMain()) // create blank files
			{
				// create the register
				register = new Register("194Hd32mk6a0");
				recommend = new Recommend("");
				
				// create a default collection
				collections = new Collections();
				collections.add(new Collection(register, ""));
				collections.c[0].ds.isOpen = true;
			}
			// The handler is attached whether or not loading worked, so close always runs when the
			// application exits.
			Application.ApplicationExit += new EventHandler(this.applicationWillClose);
			
			// Periodic reminder updates start only when the loaded or default prefs ask for them.
			// startReminderUpdates can create the helper later if it is still missing.
			if (prefs.updateRemindersPeriodically)
			{
				reminderHelper = new ReminderHelper(prefs, reminders);
			}
		}
		#endregion
		#region Methods
		
		#region Public methods
		
				#region Display methods
		#region Init methods
		
		/// <summary>
		/// View an author.
		/// </summary>
		/// <param name="a">The author to view.</param>
		/// <param name="c">The Collection that contains the author.</param>
		public void viewAuthor(Author a, Collection c)
		{
			// A view type of 0 picks the simple view. Any other value picks the full one. Only
			// books have a third choice, at 1.
			if (prefs.viewType == 0)
			{
				new SimpleAuthorView(a, c, this).Show();
			}
			else
			{
				new FullAuthorView(a, c, this).Show();
			}
		}
		
		/// <summary>
		/// View a Book.
		/// </summary>
		/// <param name="b">The Book to view.</param>
		/// <param name="c">The Collection that contains the Book.</param>
		public void viewBook(Book b, Collection c)
		{
			if (prefs.viewType == 0)
			{
				new SimpleBookView(b, c, this).Show();
			}
			else if (prefs.viewType == 1)
			{
				new SimpleFullBookView(b, c, this).Show();
			}
			else
			{
				new FullBookView(b, c, this).Show();
			}
		}
		
		/// <summary>
		/// Show a Book in a given View Type.
		/// </summary>
		/// <param name="b">The Book.</param>
		/// <param name="c">The Collection that contains the Book.</param>
		/// <param name="viewType">The type of View to show the Book.</param>
		public void viewBook(Book b, Collection c, int viewType)
		{
			int oldViewType = prefs.viewType;
			// The view type is changed only for this one call and put back afterwards, so the
			// saved preference stays as it was. If viewBook throws, the old value is not put back.
			prefs.viewType = viewType;
			this.viewBook(b, c);
			prefs.viewType = oldViewType;
		}
		
		/// <summary>
		/// View a Character.
		/// </summary>
		/// <param name="chr">The Character to view.</param>
		/// <param name="c">The Collection that contains the Character.</param>
		public void viewChar(Characterr chr, Collection c)
		{
			if (prefs.viewType == 0)
			{
				new SimpleCharacterView(chr, c, this).Show();
			}
			else
			{
				new FullCharacterView(chr, c, this).Show();
			}
		}
		
		/// <summary>
		/// View a series.
		/// </summary>
		/// <param name="s">The Series.</param>
		/// <param name="c">The Collection that contains the Series.</param>
		public void viewSeries(Series s, Collection c)
		{
			if (prefs.viewType == 0)
			{
				new SimpleSeriesView(s, c, this).Show();
			}
			else
			{
				new FullSeriesView(s, c, this).Show();
			}
		}
		
		/// <summary>
		/// View a work.
		/// </summary>
		/// <param name="w">The Work.</param>
		/// <param name="c">The Collection that contains the Work.</param>
		public void viewWork(Work w, Collection c)
		{
			if (prefs.viewType == 0)
			{
				new SimpleWorkView(w, c, this).Show();
			}
			else
			{
				new FullWorkView(w, c, this).Show();
			}
		}
		#endregion

		/// <summary>
		/// Add a Book to the Reading Log.
		/// </summary>
		/// <param name="b">The Book.</param>
		/// <param name="c">The Collection that contains the Book.</param>
		public void addToReadingLog(Book b, Collection c)
		{
			// The log entry keeps the book's id, the collection's name and the page count.
			readingLogs.add(new Log(b.id, c.name, b.pages));
			if (prefs.openRLOnAdd)
			{
				(new ReadingLogs(readingLogs, collections, prefs)).Show();
			}
		}
				#endregion
		
		#region Start methods
		
		/// <summary>
		/// Start periodic updates from the Reminder family.
		/// </summary>
		public void startReminderUpdates()
		{
			if (reminderHelper == null)
			{
				reminderHelper = new ReminderHelper(prefs, reminders);
			}
			// restart runs whether the helper was just created or already existed.
			reminderHelper.restart();
		}
		#endregion
		
		#region Stop methods
		
		/// <summary>
		/// Stop periodic updates from the Reminder family.
		/// </summary>
		public void stopReminderUpdates()
		{
			if (reminderHelper != null)
			{
				reminderHelper.stop();
			}
		}
		#endregion
		#endregion
		
		#region Private methods
		#region Startup and shutdown methods
		/// <summary>
		/// Stop application and close.
		/// </summary>
		public void startShutdown()
		{
			// The reminder helper is stopped before Application.Exit, and Exit raises
			// ApplicationExit, which then saves everything through close.
			if (reminderHelper != null)
			{
				reminderHelper.stop();
			}
			Application.Exit();
		}
		
		/// <summary>
		/// When the Application is about to close, close operations on the Main.
		/// </summary>
		/// <param name="sender">The control that sent the Event.</param>
		/// <param name="e">The EventArgs that contains the Event data.</param>
		public void applicationWillClose(object sender, EventArgs e)
		{
			close();
		}
		
		/// <summary>
		/// Create the initial interface.
		/// </summary>
		public void mainDisplay()
		{
			MainDisplay md = new MainDisplay(this);
			Application.Run(md);
		}
		
		/// <summary>
		/// Loads the saved Main Collections.
		/// </summary>
		private bool loadMain()
		{
			try
			{
				string input = FileHelper.readFile(Application.StartupPath + "\\main.vl");
				if (input.CompareTo("") == 0)
				{
					return false;
				}
				
				collections = new Collections();
				
				Tokenizer tokenizer = new Tokenizer(input, RecordKeeper.entryBreak());
				// The first token of main.vl is the register code, and every later token is the
				// path of one collection file. close writes them back in this same layout.
				register = new Register(tokenizer.NextToken()); // Register
				while (tokenizer.HasMoreTokens())
				{
					collections.add(new Collection(register, tokenizer.NextToken()));
				}
				
				// Each side file is loaded in its own try block, so a bad prefs, reminders or logs
				// file keeps the defaults from the constructor without losing the collections.
				try
				{
					prefs.load(Application.StartupPath + "\\prefs.vl");
				}
				catch (Exception)
				{
					// ignore and continue with default Prefs as loaded when the Main was created
				}
				
				try
				{
					reminders.load(Application.StartupPath + "\\rem.vl");
				}
				catch (Exception)
				{
					// ignore and continue with default Reminders as loaded when the Main was created
				}
				
				try
				{
					readingLogs.load(Application.StartupPath + "\\logs.vl");
				}
				catch (Exception)
				{
					// ignore and continue with default Logs as loaded when the Main was created
				}
				
				try
				{
					recommend = new Recommend(Application.StartupPath + "\\rec.vl");
				}
				catch (Exception)
				{
					// ignore and continue with no Recommends, so close still has them to save
					recommend = new Recommend("");
				}
				
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
		
		/// <summary>
		/// Close this Main.
		/// </summary>
		public void close()
		{
			// A file that cannot be written does not stop the others; the user is told when
			// anything was not saved.
			bool saved = true;
			try
			{
				// create string for saving the Main
				System.Text.StringBuilder fileOut = new System.Text.StringBuilder();
				fileOut.Append(register.regCode);
				fileOut.Append(RecordKeeper.entryBreak());
				
				// save the Collections
				string collectionDir = Application.StartupPath + "\\";
				for (int i=0; i<collections.size(); i++)
				{
					// Each collection is saved as "<index>.col" in the startup folder, and main.vl
					// lists those paths in the same order. Removing a collection renumbers the
					// ones after it. On the next load, loadMain rebuilds the collections in this
					// order from these paths.
					saved &= collections.c[i].close(register, collectionDir + i + ".col");
					fileOut.Append(collectionDir + i + ".col" + RecordKeeper.entryBreak());
				}
				
				// save the Main
				saved &= FileHelper.writeFile(collectionDir + "main.vl", fileOut.ToString());
				
				// save the Prefs
				saved &= prefs.save(collectionDir + "prefs.vl");
				// save the Reminders
				saved &= reminders.save(collectionDir + "rem.vl");
				// save the Logs
				saved &= readingLogs.save(collectionDir + "logs.vl");
				// save the Recommends
				saved &= recommend.save(collectionDir + "rec.vl");
				
				// The temp folder is removed only after every file has been saved.
				if (saved)
				{
					FileHelper.delDir(collectionDir + "temp\\");
				}
			}
			catch (Exception)
			{
				saved = false;
			}
			if (!saved)
			{
				new VL1.Interface.Components.ErrorDialog("Sorry", "Not everything could be saved", "", "", "OK").ShowDialog();
			}
		}
		
				#endregion
		#endregion
		#endregion
	}
	#endregion
}
