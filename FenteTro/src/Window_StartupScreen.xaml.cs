using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Xml;

namespace FenteTro
{
	/// <summary>
	/// Interaction logic for Window_StartupScreen.xaml
	/// </summary>
	public partial class Window_StartupScreen : Window
	{
		/// <summary>
		/// XmlResolver is null so the reader does not fetch DTDs or entities that the config file
		/// refers to.
		/// </summary>
		public Window_StartupScreen()
		{
			this.InitializeComponent();

			// Insert code required on object creation below this point.
			string data_path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\ZENRETIX Gallery Data";

			// Load Skin Settings
			string filepath = data_path + @"\Config\Skin Manager Config.xml";
			if (new System.IO.FileInfo(filepath).Exists)
			{
				XmlTextReader reader = new XmlTextReader(filepath);
				reader.XmlResolver = null;
				SkinManager skinManager_ = new SkinManager();
				// An error while importing is swallowed, so a bad skin file does not stop the
				// window from opening.
				try
				{
					skinManager_.ImportXML(reader);
				}
				catch (Exception e)
				{
					e.ToString();
				}
				reader.Close();
			}
		}
	}
}
