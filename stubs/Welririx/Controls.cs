// Stand-in for the Welririx framework: the web controls of an applet's page and what the browser posts.
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using Welririx.Core;
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web.Events
{
	public delegate Result EventDelegate(object[] parameters);
}

namespace Welririx.UI.Web
{
	public enum AppletDialogSize
	{
		Small
	}

	public class GridState
	{
		public object[] SelectedKeys { get; set; }
		public ArrayList DeletedKeys { get; set; }
	}

	public class TreeSelectionState
	{
		public string ActionNodeId { get; set; }
	}

	public class CmdTreeReplaceNode
	{
		public CmdTreeReplaceNode(string treeId, string nodeId, TreeNodeWeb node)
		{
			TreeId = treeId;
			NodeId = nodeId;
			Node = node;
		}

		public string TreeId { get; }
		public string NodeId { get; }
		public TreeNodeWeb Node { get; }
	}
}

namespace Welririx.UI.Web.Controls
{
	public class Page : System.Web.UI.Page
	{
		public string ViewPage { get; set; }
		public Dictionary<string, string> ValidationMessages { get; } = new Dictionary<string, string>();

		public void AddCommand(CmdTreeReplaceNode command)
		{
			List<TreeNodeWeb> nodes = ((Tree)FindControl(command.TreeId)).RootNode.Children;
			nodes[nodes.FindIndex(n => n.Id == command.NodeId)] = command.Node;
		}
	}

	/// <summary>
	/// A control that holds the value the browser posts for it.
	/// </summary>
	public class ValueControl : Control
	{
		public object Value { get; set; }
	}

	public class Tree : ValueControl
	{
		public TreeNodeWeb RootNode { get; } = new TreeNodeWeb("", "");
	}

	public class TreeNodeWeb
	{
		public TreeNodeWeb(string text, string id)
		{
			Text = text;
			Id = id;
		}

		public string Text { get; }
		public string Id { get; }
		public bool MightHaveChildren { get; set; }
		public bool IsInitiallyExpanded { get; set; }
		public List<TreeNodeWeb> Children { get; } = new List<TreeNodeWeb>();
		public List<MenuCommand> ContextMenu { get; } = new List<MenuCommand>();
	}

	public class MenuCommand
	{
		public MenuCommand(string text, string handler)
		{
			Text = text;
			Handler = handler;
		}

		public string Text { get; }
		public string Handler { get; }
	}

	public class Grid : ValueControl
	{
		public string Title { get; set; }
		public DataTable Data { get; private set; }

		public Result AddData(DataTable table, bool append)
		{
			if (append && Data != null)
				Data.Merge(table);
			else
				Data = table;
			return (Result.Success);
		}
	}

	public class EditBox : ValueControl
	{
		public string Text
		{
			get { return (Value as string); }
			set { Value = value; }
		}
	}
}
