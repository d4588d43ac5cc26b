/*
 * Saves and restores a window's position, size and state. SetPropertiesMain copies the live
 * window's bounds into the public fields according to the chosen MyWindowState, ExportXML writes
 * those fields as XML, and ImportXML reads them back and then calls UpdateWindowProperties to push
 * them onto the window. These fields are the state shared between the steps; the window changes
 * only when UpdateWindowProperties runs.
 */
using System.Windows;
using System.Xml;

namespace FenteTro{
    public class WindowManager : IXMLExportImport{

        public void ImportXML(XmlTextReader reader){
            // These start values are kept for any element that is never reached; -1 for the size
            // means "keep the current width or height" in the finally block.
            double x = _default_locationX;
            double y = _default_locationY;
            double width = -1, height = -1;
            string state = _default_savedWindowState.ToString();
            string stateByAuto = _default_savedWindowStateByAuto.ToString();

            // The elements must appear in exactly this order under a root named SkinManager, which
            // is how ExportXML writes them.
            try{
                reader.ReadStartElement("SkinManager");

                    reader.ReadStartElement("_locationX");
                        // double.Parse uses the current culture, as ToString does in ExportXML, so
                        // values read back correctly when both run under the same culture.
                        x = double.Parse(reader.ReadString());
                    reader.ReadEndElement();

                    reader.ReadStartElement("_locationY");
                        y = double.Parse(reader.ReadString());
                    reader.ReadEndElement();
                                
                    reader.ReadStartElement("_width");
                        width = double.Parse(reader.ReadString());
                    reader.ReadEndElement();

                    reader.ReadStartElement("_height");
                        height = double.Parse(reader.ReadString());
                    reader.ReadEndElement();

                    reader.ReadStartElement("_savedWindowState");
                        state = reader.ReadString();
                    reader.ReadEndElement();

                    reader.ReadStartElement("_savedWindowStateByAuto");
                        stateByAuto = reader.ReadString();
                    reader.ReadEndElement();

                reader.ReadEndElement();
            }
            finally{
                // If reading fails part-way, finally still stores the values parsed so far plus
                // the start values for the rest. The exception then propagates, so
                // UpdateWindowProperties does not run.
                _locationX = x;
                _locationY = y;
                if(width > -1) _width = width;
                if(height > -1) _height = height;

                // A state string outside these cases leaves _savedWindowState as it was; if the
                // element was never read, the start value "Auto" applies.
                switch(state){
                    case "Auto":
                        _savedWindowState = MyWindowState.Auto;
                        break;
                    case "Maximized":
                        _savedWindowState = MyWindowState.Maximized;
                        break;
                    case "Minimized":
                        _savedWindowState = MyWindowState.Minimized;
                        break;
                    case "NormalAuto":
                        _savedWindowState = MyWindowState.NormalAuto;
                        break;
                    case "NormalFixed":
                        _savedWindowState = MyWindowState.NormalFixed;
                        break;
                }

                // Only the two Normal values are kept; any other text, including "Auto", becomes
                // Maximized.
                switch(stateByAuto){
                    case "NormalAuto":
                        _savedWindowStateByAuto = MyWindowState.NormalAuto;
                        break;
                    case "NormalFixed":
                        _savedWindowStateByAuto = MyWindowState.NormalFixed;
                        break;
                    default:
                        _savedWindowStateByAuto = MyWindowState.Maximized;
                        break;
                }
            }

            UpdateWindowProperties();
        }

        /// <summary>
        /// Auto restores whatever the window was at save time, as recorded in
        /// _savedWindowStateByAuto. NormalAuto records the bounds each time they are saved.
        /// NormalFixed, Maximized and Minimized keep the stored bounds.
        /// </summary>
        public enum MyWindowState { Auto, Maximized, Minimized, NormalAuto, NormalFixed }

        public const int _default_locationX = 0;
        public const int _default_locationY = 0;
        public const int _default_width = 800;
        public const int _default_height = 600;
        public const MyWindowState _default_savedWindowState = MyWindowState.Auto;
        public const MyWindowState _default_savedWindowStateByAuto = MyWindowState.Maximized;

        public double _locationX = _default_locationX;
        public double _locationY = _default_locationY;
        public double _width = _default_width;
        public double _height = _default_height;
        public MyWindowState _savedWindowState = _default_savedWindowState;
        public MyWindowState _savedWindowStateByAuto = _default_savedWindowStateByAuto;
        /// <summary>
        /// The window read by SetProperties and written by UpdateWindowProperties; Clone passes the
        /// same window to the copy.
        /// </summary>
        private Window _targetWindow;


        public WindowManager(Window targetWindow) : base(){
            _targetWindow = targetWindow;
            ResetToDefault();
        }
        /// <summary>
        /// The constructor resets the fields to their defaults first, then the object initializer
        /// overwrites all six saved fields.
        /// </summary>
        public WindowManager Clone(){
            return new WindowManager(_targetWindow){
                _locationX = this._locationX,
                _locationY = this._locationY,
                _width = this._width ,
                _height = this._height,
                _savedWindowState = this._savedWindowState,
                _savedWindowStateByAuto = this._savedWindowStateByAuto
            };
        }

        public void SetProperties(){
            _locationX = _targetWindow.Left;
            _locationY = _targetWindow.Top;
            _width = _targetWindow.Width;
            _height = _targetWindow.Height;
        }

        public void SetPropertiesMain(){
            // Under Auto, a normal window at (100, 50) sized 640×480 stores those four values and
            // records NormalAuto. A maximized or minimized window keeps the old bounds and records
            // Maximized.
            switch(_savedWindowState){
                case MyWindowState.Auto:
                    if(_targetWindow.WindowState == WindowState.Normal){
                        SetProperties();
                        _savedWindowStateByAuto = MyWindowState.NormalAuto;
                    }
                    else
                        _savedWindowStateByAuto = MyWindowState.Maximized;
                    break;
                case MyWindowState.NormalAuto:
                    SetProperties();
                break;
                case MyWindowState.Maximized:
                case MyWindowState.Minimized:
                case MyWindowState.NormalFixed:
                break;
            }
        }

        public void UpdateWindowProperties(){
            // The bounds are written whatever the state, so they are already set when the state
            // below is applied.
            _targetWindow.Left = _locationX;
            _targetWindow.Top = _locationY;
            _targetWindow.Width = _width;
            _targetWindow.Height = _height;

            switch(_savedWindowState){
                case MyWindowState.Auto:
                    // Under Auto, a recorded NormalAuto or NormalFixed gives a normal window; any
                    // other value, including the default Maximized, maximizes it.
                    _targetWindow.WindowState = (_savedWindowStateByAuto == MyWindowState.NormalAuto || _savedWindowStateByAuto == MyWindowState.NormalFixed) ? WindowState.Normal : WindowState.Maximized;
                    break;
                case MyWindowState.Maximized:
                    _targetWindow.WindowState = WindowState.Maximized;
                    break;
                case MyWindowState.Minimized:
                    _targetWindow.WindowState = WindowState.Minimized;
                    break;
                case MyWindowState.NormalAuto:
                case MyWindowState.NormalFixed:
                    _targetWindow.WindowState = WindowState.Normal;
                    break;
            }
        }

        #region IXMLExportImport Members
        public override string ToString() => ExportXML();

        public string ExportXML(){
            // ImportXML in this class expects the same root name.
            string result = "<SkinManager>\r\n";
            result += "<_locationX>" + _locationX.ToString() + "</_locationX>\r\n";
            result += "<_locationY>" + _locationY.ToString() + "</_locationY>\r\n";
            result += "<_width>" + _width.ToString() + "</_width>\r\n";
            result += "<_height>" + _height.ToString() + "</_height>\r\n";
            result += "<_savedWindowState>" + _savedWindowState.ToString() + "</_savedWindowState>\r\n";
            result += "<_savedWindowStateByAuto>" + _savedWindowStateByAuto.ToString() + "</_savedWindowStateByAuto>\r\n";
            result += "</SkinManager>\r\n";
            return result;
        }
        

        /// <summary>
        /// Only the stored fields are reset; UpdateWindowProperties must run to apply them to the
        /// window.
        /// </summary>
        public void ResetToDefault(){
            _locationX = _default_locationX;
            _locationY = _default_locationY;
            _width = _default_width;
            _height = _default_height;
            _savedWindowState = _default_savedWindowState;
            _savedWindowStateByAuto = _default_savedWindowStateByAuto;
        }
        public Window TargetWindow => _targetWindow;
        #endregion
    }
}
