/*
 * Keeps one selected skin per category and applies them all as the application's resources.
 * StoreSkins fills four fixed lists of XAML resource paths, each starting at index 0. The setters
 * change a list's index by number or by skin name, and load merges every list's current file into
 * a new ResourceDictionary that replaces Application.Current.Resources. Index changes reach the
 * screen only when load runs, which the _load setters, ImportXML, ResetToDefault and Clone call
 * themselves. ExportXML writes each list's name with its current skin name, and ImportXML maps
 * those names back to indexes.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Xml;

namespace FenteTro{
    public class SkinManager : IXMLExportImport{

        public void ImportXML(XmlTextReader reader){

            reader.ReadStartElement("SkinsManager");

            // Steps over empty elements so the loop below starts on a Skin element that has
            // content.
            while(reader.IsEmptyElement)
                reader.Read();

            // ImportXMLInner consumes one whole Skin element per pass; the loop stops at the first
            // node that is not a Skin start tag, and ReadEndElement then requires it to be the
            // SkinsManager end tag.
            while(reader.IsStartElement("Skin")){

                ImportXMLInner(reader);

                while(reader.IsEmptyElement)
                    reader.Read();
            }

            reader.ReadEndElement();

            // The indexes set during the import are applied here in a single pass.
            load();
        }

        /// <summary>
        /// One skin file, with its path split into a display name and a folder. Two nodes are equal
        /// when their names match, whatever their folders, which lets SetIndex find a node from a
        /// bare skin name.
        /// </summary>
        private class SkinNode
        {
            private string _name = "";
            private string _filePath = "";
            private string _parentPath = "";

            public SkinNode(string filePath) : base() => FilePath = filePath;
            
            public static bool operator ==(SkinNode x, SkinNode y) => x._name.Equals(y._name);
            public static bool operator !=(SkinNode x, SkinNode y) => !(x == y);
            public override bool Equals(object obj) 
                =>
                    (obj.GetType() != typeof(SkinNode)) ?
                        false
                        :
                        this == (SkinNode)obj;

            public override int GetHashCode() => _filePath.GetHashCode();
            
            public string Name => _name;
            public string FilePath{
                get => _filePath;
                set{
                    _filePath = value;
                    // For "..\Skins\Button\Normal Gray Red.xaml", cutting at the last dot gives
                    // "..\Skins\Button\Normal Gray Red", cutting after the last backslash gives
                    // "Normal Gray Red", and ParentPath becomes "..\Skins\Button". A path without
                    // a dot, or without a backslash, makes Substring throw
                    // ArgumentOutOfRangeException.
                    _name = _filePath;
                    _name = _name.Substring(0, _name.LastIndexOf("."));
                    _name = _name.Substring(_name.LastIndexOf(@"\") + 1);
                    _parentPath = _filePath.Substring(0, _filePath.LastIndexOf(@"\"));
                }
            }
            public string ParentPath => _parentPath;
        }

        /// <summary>
        /// One category of skins plus the position of its selected entry. CurrentSkin reads
        /// _list[_index] directly, so _index, which starts at -1, must point inside _list before it
        /// is read; StoreSkins sets 0 for every list. Lists are equal when their names match.
        /// </summary>
        private class SkinList
        {
            public Collection<SkinNode> _list = new Collection<SkinNode>();
            private string _name = "";
            public int _index = -1;

            public SkinList() : base(){}
            public SkinList(string name) : base() => _name = name;

            public static bool operator ==(SkinList x, SkinList y) => x._name.Equals(y._name);
            public static bool operator !=(SkinList x, SkinList y) => !(x == y);
            public override bool Equals(object obj) 
                =>
                    (obj.GetType() != typeof(SkinList)) ?
                        false
                        :
                        this == (SkinList)obj;

            public override int GetHashCode() => _name.GetHashCode();

            public string Name => _name;
            public SkinNode CurrentSkin => _list[_index];

            public void SetIndex(string skinName){
                // The built path yields exactly skinName as the node's Name, so IndexOf, which
                // uses the name-only equality, finds the entry with that name. An unknown name
                // leaves the current index unchanged.
                int findIndex = _list.IndexOf(new SkinNode(@"jumk\" + skinName + ".jumk"));
                if(findIndex > -1)
                    _index = findIndex;
            }

            public string GetSkinName(int index) => _list[index].Name;
            public string[] GetSkinNames(){
                string[] skinNames = new string[_list.Count];
                for(int i = 0; i < _list.Count; i++)
                    skinNames[i] = _list[i].Name;

                return skinNames;
            }
            public string GetSkinNamesInOneLine(){
                string[] skinNames = GetSkinNames();
                string result = "";
                foreach(var sn in skinNames){
                    result += sn + " ";
                }
                // Joins names with single spaces: for Red and Blue it builds "Red Blue " and cuts
                // the last space to give "Red Blue"; an empty list gives "".
                return (result != "") ? result.Substring(0, result.Length - 1) : "";
            }
            
            
        }

        private Collection<SkinList> _skinDB = new Collection<SkinList>();

        /// <summary>
        /// StoreSkins has to run first, because load reads CurrentSkin from every list it creates.
        /// </summary>
        public SkinManager() : base(){
            StoreSkins();
            load();            
        }

        /// <summary>
        /// Builds fresh lists from StoreSkins and copies only the indexes. The constructor loads the
        /// defaults, so load runs again to apply the copied skins to the application.
        /// </summary>
        public SkinManager Clone(){
            var t = new SkinManager();

            foreach(var sl in _skinDB){
                // Lists are matched by name; both instances get the same lists from StoreSkins, so
                // every name is found.
                t.GetSkinList(sl.Name)._index = sl._index;
            }
            t.load();
            return t;
        }

        /// <summary>
        /// Index 0 of every list is its Default.xaml entry, which ResetToDefault relies on.
        /// </summary>
        private void StoreSkins(){
            var lt = new SkinList("Background");
            lt._list.Add(new SkinNode(@"..\Skins\Background\Default.xaml"));
            lt._list.Add(new SkinNode(@"..\Skins\Background\Dark Red Gradient.xaml"));
            lt._list.Add(new SkinNode(@"..\Skins\Background\Dark Orange Gradient.xaml"));
            lt._list.Add(new SkinNode(@"..\Skins\Background\Dark Yellow Ripple.xaml"));
            lt._list.Add(new SkinNode(@"..\Skins\Background\Dark Green Ripple.xaml"));
            lt._list.Add(new SkinNode(@"..\Skins\Background\Dark Blue Gradient.xaml"));
            lt._list.Add(new SkinNode(@"..\Skins\Background\Light Violet Gradient.xaml"));
            lt._list.Add(new SkinNode(@"..\Skins\Background\Dark Gray Ripple.xaml"));
            lt._index = 0;
            _skinDB.Add(lt);

            lt = new SkinList("Button");
            lt._list.Add(new SkinNode(@"..\Skins\Button\Default.xaml"));
            lt._list.Add(new SkinNode(@"..\Skins\Button\Light Gray Blue.xaml"));
            lt._list.Add(new SkinNode(@"..\Skins\Button\Normal Gray Red.xaml"));
            lt._list.Add(new SkinNode(@"..\Skins\Button\Normal Gray Orange.xaml"));
            lt._list.Add(new SkinNode(@"..\Skins\Button\Normal Gray Yellow.xaml"));
            lt._list.Add(new SkinNode(@"..\Skins\Button\Normal Gray Green.xaml"));
            lt._list.Add(new SkinNode(@"..\Skins\Button\Normal Gray Blue.xaml"));
            lt._list.Add(new SkinNode(@"..\Skins\Button\Normal Gray Violet.xaml"));
            lt._list.Add(new SkinNode(@"..\Skins\Button\Normal Gray Gray.xaml"));
            lt._index = 0;
            _skinDB.Add(lt);

            lt = new SkinList("Textbox");
            lt._list.Add(new SkinNode(@"..\Skins\Textbox\Default.xaml"));
            lt._list.Add(new SkinNode(@"..\Skins\Textbox\Red.xaml"));
            lt._list.Add(new SkinNode(@"..\Skins\Textbox\Orange.xaml"));
            lt._list.Add(new SkinNode(@"..\Skins\Textbox\Yellow.xaml"));
            lt._list.Add(new SkinNode(@"..\Skins\Textbox\Green.xaml"));
            lt._list.Add(new SkinNode(@"..\Skins\Textbox\Blue.xaml"));
            lt._list.Add(new SkinNode(@"..\Skins\Textbox\Violet.xaml"));
            lt._list.Add(new SkinNode(@"..\Skins\Textbox\Gray.xaml"));
            lt._index = 0;
            _skinDB.Add(lt);

            lt = new SkinList("Other");
            lt._list.Add(new SkinNode(@"..\Skins\Other\Default.xaml"));
            lt._index = 0;
            _skinDB.Add(lt);
        }

        public void load(){    
            Collection<SkinNode> _skinsToLoad = new Collection<SkinNode>();

            foreach(var sdb in _skinDB)
                _skinsToLoad.Add(sdb.CurrentSkin);
           
            var myResourceDictionary = new ResourceDictionary();            
		    foreach (SkinNode sn in _skinsToLoad)
		    {
			    // Each file is loaded with Application.LoadComponent from a relative URI. For a
			    // key defined in several files, the dictionary merged later wins, so Other
			    // overrides Textbox, Button and Background.
			    myResourceDictionary.MergedDictionaries.Add(
			    Application.LoadComponent(  new System.Uri(sn.FilePath, UriKind.Relative)) as ResourceDictionary );
                
		    }    
            // The whole Resources dictionary is replaced, so all skins switch in one step.
            Application.Current.Resources = myResourceDictionary;       
        }

        /// <summary>
        /// The public setters apply the change at once. The private ones below only set indexes, so
        /// ImportXML can change several lists before it calls load once.
        /// </summary>
        public void SetSkinIndex_load(string listName, int index){ SetSkinIndex(listName, index); load();}
        public void SetSkinIndex_load(string listName, string skinName){ SetSkinIndex(listName, skinName); load();}

        private void SetSkinIndex(string listName, int index) => GetSkinList(listName)._index = index;
        private void SetSkinIndex(string listName, string skinName) => GetSkinList(listName).SetIndex(skinName);

        /// <summary>
        /// An unknown list name makes IndexOf return -1, and the indexer then throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private SkinList GetSkinList(string listName) => _skinDB[_skinDB.IndexOf(new SkinList(listName))];
        public string[] GetSkinNames(string listName) => GetSkinList(listName).GetSkinNames();
        public int GetSkinIndex(string listName) => GetSkinList(listName)._index;

        #region IXMLExportImport Members
        public override string ToString() => ExportXML();

        public string ExportXML()
        {
            // Each list becomes a Skin element with ListName and then SkinName, the shape
            // ImportXMLInner reads back. Names are written instead of indexes, and the import
            // turns them back into indexes.
            string result = "<SkinsManager>\r\n";

            foreach(var s in _skinDB){
                result += "<Skin>\r\n";
                result += "<ListName>" + s.Name + "</ListName>\r\n";
                result += "<SkinName>" + s.CurrentSkin.Name + "</SkinName>\r\n";
                result += "</Skin>\r\n";
            }

            result += "</SkinsManager>\r\n";
            return result;
        }
        

        /// <summary>
        /// Expects ListName and then SkinName inside one Skin element and consumes its end tag. An
        /// unknown skin name leaves that list's index as it was, while an unknown list name throws
        /// in GetSkinList.
        /// </summary>
        private void ImportXMLInner(XmlTextReader reader){
            reader.ReadStartElement("Skin");

            reader.ReadStartElement("ListName");
                string listName = reader.ReadString();
            reader.ReadEndElement();

            reader.ReadStartElement("SkinName");
                string skinName = reader.ReadString();
            reader.ReadEndElement();

            reader.ReadEndElement();

            SetSkinIndex(listName, skinName);
        }

        /// <summary>
        /// Selects the Default.xaml entry of every list and applies it.
        /// </summary>
        public void ResetToDefault(){
            foreach(var s in _skinDB)
                s._index = 0;

            load();
        }
        #endregion
    }
}
