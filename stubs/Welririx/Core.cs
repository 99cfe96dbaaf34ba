// Stand-in for the Welririx framework: the core types that the Asset Management applets use.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using Welririx.Core.Business.Database;
using Welririx.Core.ConfigurationNew.Derived.ChoicePageMenu;

namespace Welririx.Core
{
	public class Result
	{
		public List<string> Errors { get; } = new List<string>();

		public Result()
		{
		}

		public Result(string error)
		{
			Errors.Add(error);
		}

		public static Result Success
		{
			get { return (new Result()); }
		}

		public static Result operator +(Result first, Result second)
		{
			Result result = new Result();
			result.Errors.AddRange(first.Errors);
			result.Errors.AddRange(second.Errors);
			return (result);
		}
	}
}

namespace Welririx.Core.Utility
{
	public static class Converter
	{
		public static int CastToInt(object value)
		{
			return (Convert.ToInt32(value));
		}
	}
}

namespace Welririx.Core.AccessControl
{
	public class User
	{
		private readonly int[] _accessIds;

		public User(string userName, params int[] accessIds)
		{
			UserName = userName;
			_accessIds = accessIds;
		}

		public string UserName { get; }

		public bool HasAccess(int accessId)
		{
			return (Array.IndexOf(_accessIds, accessId) >= 0);
		}
	}
}

namespace Welririx.Core.Business
{
	public interface IAssetFinTransactions
	{
	}

	public interface IAssetType
	{
		int AssetType { get; set; }
		string Name { get; }
		Result LoadByKey();
	}

	/// <summary>
	/// An asset type, read from the AssetType table of the data store.
	/// </summary>
	public class AssetTypeComponent : IAssetType
	{
		public int AssetType { get; set; }
		public string Name { get; private set; }

		public Result LoadByKey()
		{
			Result result = Result.Success;
			DataRow[] rows = DataStore.GetTable("AssetType").Select("Key = '" + AssetType + "'");
			if (rows.Length == 0)
				result += new Result("Asset type " + AssetType + " not found");
			else
				Name = (string)rows[0]["Name"];
			return (result);
		}
	}
}

namespace Welririx.Core.Business.Database
{
	public static class DataStore
	{
		/// <summary>
		/// The DataSet XML file that holds the tables.
		/// </summary>
		public static string FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database.xml");

		public static DataTable GetTable(string name)
		{
			DataSet dataSet = new DataSet();
			dataSet.ReadXml(FileName);
			return (dataSet.Tables[name]);
		}
	}
}

namespace Welririx.Core.ConfigurationNew
{
	/// <summary>
	/// Loads and saves the editable configuration named name from the file name.config in Folder.
	/// </summary>
	public static class ConfigurationStore
	{
		public static string Folder = AppDomain.CurrentDomain.BaseDirectory;

		public static T Load<T>(string name)
		{
			using (FileStream stream = File.OpenRead(Path.Combine(Folder, name + ".config")))
				return ((T)new XmlSerializer(typeof(T)).Deserialize(stream));
		}

		public static void Save<T>(string name, T config)
		{
			using (FileStream stream = File.Create(Path.Combine(Folder, name + ".config")))
				new XmlSerializer(typeof(T)).Serialize(stream, config);
		}
	}
}

namespace Welririx.Core.ConfigurationNew.Derived.Menu
{
	public class MenuConfig
	{
		public List<SubMenuElement> SubMenus { get; set; } = new List<SubMenuElement>();

		public SectionConfigElement GetSectionByName(string subMenu, string section)
		{
			SubMenuElement subMenuElement = SubMenus.Find(s => s.Name == subMenu);
			return (subMenuElement == null ? null : subMenuElement.Sections.Find(s => s.Name == section));
		}
	}

	public class SubMenuElement
	{
		public string Name { get; set; }
		public List<SectionConfigElement> Sections { get; set; } = new List<SectionConfigElement>();
	}

	public class SectionConfigElement
	{
		public string Name { get; set; }
		public List<ItemConfigElement> Items { get; set; } = new List<ItemConfigElement>();

		public ItemConfigElement GetItemElementByName(string displayText)
		{
			return (Items.Find(i => string.Equals(i.DisplayText, displayText, StringComparison.OrdinalIgnoreCase)));
		}
	}

	public class ItemConfigElement
	{
		public string DisplayText { get; set; }
		public string Icon { get; set; }
		public int AccessId { get; set; }
		public ChoicePageMenuConfigElement ChoicePageMenu { get; set; }
	}
}

namespace Welririx.Core.ConfigurationNew.Derived.ChoicePageMenu
{
	public class ChoicePageMenuConfigElement
	{
		public List<SubmenuConfigElement> Submenus { get; set; } = new List<SubmenuConfigElement>();
	}

	public class SubmenuConfigElement
	{
		public string Name { get; set; }
		public bool Visible { get; set; }
	}
}

namespace Welririx.Core.SearchHandling.SearchCriterias.MPower
{
	/// <summary>
	/// Placeholder: the applets import this namespace and use nothing of it.
	/// </summary>
	internal class Placeholder
	{
	}
}

namespace Welririx.Core.Images
{
	internal class Placeholder
	{
	}
}

namespace Welririx.AssetManagement.Images
{
	internal class Placeholder
	{
	}
}
