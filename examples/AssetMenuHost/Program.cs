/*
 * Drives the asset menu editor from the console. AppletHost opens it for the user named by the
 * first argument, the other arguments become integer access ids, and its page is printed. Each
 * input line then posts a value into a control or fires a handler by name on the current applet,
 * and the page is printed after each fire. A failing line prints its error, and the loop runs
 * until input ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.AssetManagement
{
	/// <summary>
	/// Opens the asset menu configuration editor for a user and plays the browser's part from standard input.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			AppletHost host = new AppletHost();
			host.User = new User(args[0], args.Skip(1).Select(int.Parse).ToArray());
			Print(host, host.Open(typeof(AssetConfigurationEditorApplet).FullName));
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				// At most three parts, so the last part keeps its spaces: "select gAssetTypes 1 2"
				// gives the keys "1" and "2", and "type ebDisplayText New name" posts "New name".
				string[] words = line.Split(new char[] { ' ' }, 3);
				// The four posting commands only store a value, so a following line must name the
				// handler that reads it, and only that line prints.
				try
				{
					if (words[0] == "tree")
						host.Post(words[1], new TreeSelectionState { ActionNodeId = words[2] });
					else if (words[0] == "type")
						host.Post(words[1], words[2]);
					else if (words[0] == "select")
						host.Post(words[1], new GridState { SelectedKeys = words[2].Split(' ') });
					else if (words[0] == "delete")
					{
						DataTable data = AppletHost.AllControls(host.Current.Page).OfType<Grid>().First(g => g.ID == words[1]).Data;
						data.Rows.Remove(data.Rows.Cast<DataRow>().First(r => r[0].ToString() == words[2]));
						host.Post(words[1], new GridState { DeletedKeys = new ArrayList { words[2] } });
					}
					else
						Print(host, host.Fire(words[0]));
				}
				catch (Exception e)
				{
					// Handlers run through reflection, so GetBaseException reaches the exception
					// inside the TargetInvocationException.
					Console.WriteLine("cannot do '" + line + "': " + e.GetBaseException().Message);
				}
			}
		}

		private static void Print(AppletHost host, Result result)
		{
			// This shows whichever applet is current after the call, which may be a popup that was
			// just opened or the parent after one closed.
			OpenApplet applet = host.Current;
			Console.WriteLine("== " + applet.Type.Name + ": " + (applet.Title ?? applet.Page.ViewPage));
			foreach (string error in result.Errors)
				Console.WriteLine("error: " + error);
			foreach (KeyValuePair<string, string> message in applet.Page.ValidationMessages)
				Console.WriteLine(message.Key + " says: " + message.Value);
			foreach (Control control in AppletHost.AllControls(applet.Page))
			{
				if (control is Tree tree)
				{
					Console.WriteLine(control.ID + ":");
					PrintNode(tree.RootNode, "  ");
				}
				else if (control is Grid grid && grid.Data != null)
				{
					Console.WriteLine(control.ID + ":");
					foreach (DataRow row in grid.Data.Rows)
						Console.WriteLine("  " + String.Join(" ", row.ItemArray));
				}
				else if (control is EditBox editBox)
					Console.WriteLine(control.ID + ": " + editBox.Text);
			}
		}

		private static void PrintNode(TreeNodeWeb node, string indent)
		{
			foreach (TreeNodeWeb child in node.Children)
			{
				Console.WriteLine(indent + child.Text + String.Concat(child.ContextMenu.Select(c => " [" + c.Text + "]")));
				PrintNode(child, indent + "  ");
			}
		}
	}
}
