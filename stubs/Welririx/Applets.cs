// Stand-in for the Welririx framework: the applet base class, the host that runs applets, and the icon catalogue.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Page = Welririx.UI.Web.Controls.Page;

namespace Welririx.UI.Web
{
	/// <summary>
	/// An open applet: its type, its page, its saved state and the parent's callback.
	/// </summary>
	public class OpenApplet
	{
		public Type Type { get; set; }
		public Page Page { get; set; }
		public string Title { get; set; }
		public string Callback { get; set; }
		public Dictionary<string, object> State { get; } = new Dictionary<string, object>();
	}

	/// <summary>
	/// Runs applets as the web framework does: each request on a new applet instance with its saved state.
	/// </summary>
	public class AppletHost
	{
		public User User { get; set; }
		public List<OpenApplet> Applets { get; } = new List<OpenApplet>();

		public OpenApplet Current
		{
			get { return (Applets[Applets.Count - 1]); }
		}

		public static IEnumerable<Control> AllControls(Control parent)
		{
			foreach (Control control in parent.Controls)
			{
				yield return (control);
				foreach (Control child in AllControls(control))
					yield return (child);
			}
		}

		public static Type FindType(string name)
		{
			return (AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).First(t => t != null));
		}

		public Result Open(string appletName, params object[] args)
		{
			OpenApplet entry = new OpenApplet();
			entry.Type = FindType(appletName);
			Applets.Add(entry);
			ChildVisualApplet applet = Create(entry);
			args = args ?? new object[0];
			MethodInfo initView = entry.Type.GetMethods().First(m => m.Name == "InitView" && m.GetParameters().Length == args.Length);
			Result result = (Result)initView.Invoke(applet, args);
			result += applet.InitialLoad();
			applet.SaveStateSettings();
			return (result);
		}

		public void Post(string controlId, object value)
		{
			AllControls(Current.Page).OfType<ValueControl>().First(c => c.ID == controlId).Value = value;
		}

		public Result Fire(string handler, params object[] args)
		{
			MethodInfo method = Current.Type.GetMethod(handler);
			if (method == null)
				return (new Result("No event " + handler + " on " + Current.Type.Name));
			ChildVisualApplet applet = Create(Current);
			Result result = applet.RetrieveStateSettings();
			result += (Result)method.Invoke(applet, args);
			applet.SaveStateSettings();
			return (result);
		}

		private ChildVisualApplet Create(OpenApplet entry)
		{
			ChildVisualApplet applet = (ChildVisualApplet)Activator.CreateInstance(entry.Type);
			applet._host = this;
			applet._entry = entry;
			return (applet);
		}
	}

	public abstract class ChildVisualApplet
	{
		internal AppletHost _host;
		internal OpenApplet _entry;

		protected abstract string PageUrl { get; }

		protected string PagePath
		{
			get { return (AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\')); }
		}

		protected Page Page
		{
			get { return (_entry.Page); }
		}

		protected User CurrentUser
		{
			get { return (_host.User); }
		}

		public virtual Result InitView()
		{
			return (Result.Success);
		}

		protected internal virtual Result InitialLoad()
		{
			return (Result.Success);
		}

		protected internal virtual void SaveStateSettings()
		{
		}

		protected internal virtual Result RetrieveStateSettings()
		{
			return (Result.Success);
		}

		protected internal virtual void CleanUpStateSettings()
		{
		}

		protected void SaveStateValue(string name, object value)
		{
			_entry.State[name] = value;
		}

		protected object GetStateValue(string name)
		{
			object value;
			_entry.State.TryGetValue(name, out value);
			return (value);
		}

		protected void ClearStateValue(string name)
		{
			_entry.State.Remove(name);
		}

		protected string LoadLocalString(string name)
		{
			return (new ResourceManager(GetType().FullName, GetType().Assembly).GetString(name));
		}

		protected Result SetViewPage(string url)
		{
			return (OpenView("NewView.aspx?page=" + url, url, null));
		}

		protected Result OpenModalWindow(string url, AppletDialogSize size, string title)
		{
			return (OpenView("ModalView.aspx?page=" + url, url, title));
		}

		protected Result OpenModalWindow(string url, int width, int height, string title)
		{
			return (OpenView("ModalView.aspx?page=" + url, url, title));
		}

		/// <summary>
		/// Creates the page from the markup file's Inherits class with a control for each tag, and runs it once.
		/// </summary>
		private Result OpenView(string viewPage, string url, string title)
		{
			string markup = File.ReadAllText(url);
			Page page = (Page)Activator.CreateInstance(AppletHost.FindType(Regex.Match(markup, "Inherits=\"([\\w.]+)\"").Groups[1].Value));
			page.ViewPage = viewPage;
			AddControls(page, markup);
			page.ProcessRequest(new HttpContext(new HttpRequest(url, "http://localhost/" + Path.GetFileName(url), ""), new HttpResponse(TextWriter.Null)));
			_entry.Page = page;
			_entry.Title = title;
			return (Result.Success);
		}

		private static void AddControls(Control container, string markup)
		{
			foreach (Match tag in Regex.Matches(markup, "<(wx|asp):(\\w+) ID=\"(\\w+)\""))
			{
				Type type = tag.Groups[1].Value == "wx" ? typeof(Tree) : typeof(PlaceHolder);
				Control control = (Control)Activator.CreateInstance(type.Assembly.GetType(type.Namespace + "." + tag.Groups[2].Value));
				control.ID = tag.Groups[3].Value;
				container.Controls.Add(control);
			}
		}

		protected Result SwapView(string containerId, string url)
		{
			Control container = FindControl(containerId);
			container.Controls.Clear();
			AddControls(container, File.ReadAllText(url));
			return (Result.Success);
		}

		protected Control FindControl(string id)
		{
			return (AppletHost.AllControls(Page).FirstOrDefault(c => c.ID == id));
		}

		protected object GetControlValueContaining(string name)
		{
			ValueControl control = AppletHost.AllControls(Page).OfType<ValueControl>().FirstOrDefault(c => c.ID.Contains(name));
			return (control == null ? null : control.Value);
		}

		protected Result SetValidationMessage(string controlId, string message)
		{
			Page.ValidationMessages[controlId] = message;
			return (Result.Success);
		}

		protected Result CallChildApplet(string appletName, EventDelegate callback, params object[] parameters)
		{
			Result result = _host.Open(appletName, parameters);
			_host.Current.Callback = callback.Method.Name;
			return (result);
		}

		/// <summary>
		/// Closes this modal applet and calls the parent's callback with the values.
		/// </summary>
		protected Result CloseModalView(params object[] values)
		{
			_host.Applets.Remove(_entry);
			CleanUpStateSettings();
			return (_host.Fire(_entry.Callback, (object)values));
		}

		protected T NewComponent<T>()
		{
			return ((T)Activator.CreateInstance(typeof(T).Assembly.GetTypes().First(t => typeof(T).IsAssignableFrom(t) && !t.IsAbstract)));
		}
	}
}

namespace Welririx.Core.Attachments
{
	public class AttachmentInfo
	{
	}

	public interface IAttachmentLinkCollection
	{
	}

	/// <summary>
	/// The icon catalogue: an empty modal page that returns the AttachmentInfo on OnClose.
	/// </summary>
	public class CatalogPopupApplet : ChildVisualApplet
	{
		protected override string PageUrl
		{
			get { return (PagePath + "/CatalogPopup.aspx"); }
		}

		public Result InitView(AttachmentInfo attachmentInfo, IAttachmentLinkCollection links)
		{
			SaveStateValue("AttachmentInfo", attachmentInfo);
			return (OpenModalWindow(PageUrl, AppletDialogSize.Small, "Catalog"));
		}

		public Result OnClose()
		{
			return (CloseModalView(GetStateValue("AttachmentInfo")));
		}
	}
}
