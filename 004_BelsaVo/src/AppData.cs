/*
 * Works out and creates the folders where the program keeps its data, and loads and saves XML
 * documents as PkElm in them. The static constructor runs 创建路径, which fills ProductPath,
 * CompanyPath, CommonPath and Common8Path; changing 在发行版本中也使用调试文件夹 runs it again. Load and save
 * methods map a relative name to "folder\name.xml" and keep that name in Doc.AppPath, so the
 * matching save method writes back to the same file.
 */
using System;
using System.IO;
using System.Windows.Forms;


using System.Collections.Generic;


namespace BelsaVo {
	public static class AppData {

		#region 在发行版本中也使用调试文件夹设置
		static bool _在发行版本中也使用调试文件夹 = false;
		public static bool 在发行版本中也使用调试文件夹 {
			get { return _在发行版本中也使用调试文件夹; }
			set {
				if (_在发行版本中也使用调试文件夹 == value)
					return;
				_在发行版本中也使用调试文件夹 = value;
				创建路径();
			}
		}
		#endregion

		/// <summary>公司特定应用程序数据路径</summary>
		public static String CompanyPath {
			get;
			private set;
		}

		/// <summary>程序特定应用程序数据路径</summary>
		public static String ProductPath {
			get;
			private set;
		}

		/// <summary>公用应用程序数据路径</summary>
		public static String CommonPath {
			get;
			private set;
		}

		public static string GetCommonPath(string name) {
			return Path.Combine(CommonPath, name);
		}

		public static String Common8Path {
			get;
			private set;
		}

		public static void SetDesignTimeProductPath(string path) {
			ProductPath = path;
		}

		static void 创建路径() {
			if (在发行版本中也使用调试文件夹)
				创建路径_Debug();
			else {
				ProductPath = Application.CommonAppDataPath;
				int i = ProductPath.LastIndexOf(Path.DirectorySeparatorChar);
				if (i <= 0)
					return;
				var sv = ProductPath.Substring(i + 1).Split('.');
				if (sv.Length >= 3) {
					int n;
					if (!int.TryParse(sv[0], out n) || !int.TryParse(sv[1], out n) || !int.TryParse(sv[2], out n))
						return;
					ProductPath = ProductPath.Substring(0, i);
				}
				i = ProductPath.LastIndexOf(Path.DirectorySeparatorChar);
				if (i <= 0)
					return;
				// Example: for "...\BelsaVo\Prod", p is "...\BelsaVo", so CompanyPath becomes that
				// folder and ProductPath stays one level below it.
				string p = ProductPath.Substring(0, i);
				if (p.EndsWith("示例工作室") || p.EndsWith("BelsaVo"))
					CompanyPath = p;
				else
					CompanyPath = ProductPath;
			}
			CommonPath = CompanyPath + @"\Common";
			if (!Directory.Exists(CommonPath))
				Directory.CreateDirectory(CommonPath);
			Common8Path = Path.Combine(CompanyPath, "Common8");
			if (!Directory.Exists(Common8Path))
				Directory.CreateDirectory(Common8Path);
			// The setup program does not get a product folder, but both Common folders are still
			// created.
			if (!Gbl.IsSetupProgram) {
				if (!Directory.Exists(ProductPath))
					Directory.CreateDirectory(ProductPath);
			}
		}

		/// <summary>
		/// The debug layout uses a fixed company folder, with the product folder named after
		/// Gbl.ProductName beneath it.
		/// </summary>
		static void 创建路径_Debug() {
			CompanyPath = @"D:\Programs\DzCourse\AppDataDebug";
			ProductPath = CompanyPath + @"\" + Gbl.ProductName;
		}

		#region static constructor
		static AppData() {
			创建路径();
		}
		#endregion 

		#region Config
		#region OpenOrCreate
		/// <summary>
		/// Returns the existing product file, or a new empty "ConfigData" document whose AppPath
		/// and FullPath point where SaveProductFile will write it. Nothing is written to disk here.
		/// </summary>
		public static PkElm OpenOrCreate(string path) {
			PkElm pk = LoadProductFile(path);
			if (pk == null) {
				pk = PkElm.CreateAsEmpty("ConfigData");
				pk.Doc.AppPath = path;
				pk.Doc.FullPath = GetProductPath(path) + ".xml";
			}
			return pk;
		}
		#endregion

		static PkElm config;
		public static PkElm Config {
			get { return config != null ? config : (config = OpenOrCreate("Config")); }
		}

		// 通过软件直接更改的
		public static void SetConfigValue(string name, string val) {
			// An unchanged value skips the write; any change saves the whole document at once.
			if (Config.Attr(name) == val)
				return;

			Config.SetAttr(name, val);
			SaveProductFile(Config);
		}

		// 通过配置工具更改的
		public static void SetConfigValue(string configFile, string name, string val) {
			// Reads the file afresh and always saves it, leaving the cached Config untouched.
			PkElm cfg = OpenOrCreate(configFile);
			cfg.SetAttr(name, val);
			SaveProductFile(cfg);
		}

		#endregion

		public static string GetCompanyPath(string name) {
			return Path.Combine(CompanyPath, name);
		}

		public static string GetCommon8Path(string name) {
			return Path.Combine(Common8Path, name);
		}

		public static PkElm LoadFile(string name) {
			string p = GetCompanyPath(name) + ".xml";
			if (!File.Exists(p))
				return null;

			// AppPath keeps the relative name so that SaveFile resolves to this same company-level
			// file.
			var pk = PkElm.LoadAsWritable(p);
			pk.Doc.AppPath = name;
			return pk;

		}

		public static string GetProductPath(string name) {
			return Path.Combine(ProductPath, name);
		}

		public static PkElm LoadProductFile(string name) {
			string p = GetProductPath(name) + ".xml";
			if (!File.Exists(p))
				return null;

			var pk = PkElm.LoadAsWritable(p);
			pk.Doc.AppPath = name;
			return pk;
		}

		public static PkElm LoadProductFileAsReadOnly(string name) {
			string p = GetProductPath(name) + ".xml";
			if (!File.Exists(p))
				return null;

			return PkElm.LoadAsReadOnly(p);
		}

		/// <summary>
		/// Creates any missing folders in the name's path first. Only IOException is caught,
		/// reported through Gbl.ShowExceptionMsg and turned into false; other exceptions propagate.
		/// </summary>
		public static bool SaveFile(PkElm pk) {
			string path = GetCompanyPath(pk.Doc.AppPath) + ".xml";

			string dir = Path.GetDirectoryName(path);
			if (!Directory.Exists(dir))
				Directory.CreateDirectory(dir);

			try {
				File.WriteAllText(path, pk.OuterXml);
				Console.WriteLine("已保存 " + path + " 文件");
				return true;
			}
			catch (IOException e) {
				Gbl.ShowExceptionMsg(e);
				return false;
			}
		}

		public static bool SaveProductFile(PkElm pk) {
			string path = GetProductPath(pk.Doc.AppPath) + ".xml";

			string dir = Path.GetDirectoryName(path);
			if (!Directory.Exists(dir))
				Directory.CreateDirectory(dir);

			try {
				File.WriteAllText(path, pk.OuterXml);
				Console.WriteLine("已保存 " + path + " 文件");
				return true;
			}
			catch (IOException e) {
				Gbl.ShowExceptionMsg(e);
				return false;
			}
		}

		/// <summary>
		/// Lazily yields the bare folder names under CompanyPath\Users and reads the disk again on
		/// each enumeration. Nothing is yielded when that folder is missing.
		/// </summary>
		public static IEnumerable<string> UsersFolderList {
			get {
				string usersPath = CompanyPath + "\\Users";
				if (Directory.Exists(usersPath)) {
					foreach (string folderPath in Directory.GetDirectories(usersPath)) {
						int i = folderPath.LastIndexOf(Path.DirectorySeparatorChar);
						yield return folderPath.Substring(i + 1);
					}
				}
			}
		}
	}
}
