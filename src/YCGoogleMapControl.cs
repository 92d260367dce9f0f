/*
 * Renders an ASP.NET web control that writes a map container div, a script tag loading the Google
 * Maps v2 API, and a startup script that builds a GMap2 map from the control's properties. A
 * second path handles asynchronous callbacks: when the query string carries the event key,
 * RenderContents clears the response, splits out the event name and arguments, and raises
 * RaiseGoogleMapEvent; handlers answer through SendJavaScript, whose text the browser evaluates.
 * The client function mapEvent.send builds that query with the same separators the server parses.
 * Injected scripts, listeners, server events and SendJavaScript work only when ZaldaNiaKeyCheck
 * passes. SetCenter and SetOverviewMapControlSize refuse to run during a callback.
 */
using System;
using System.Text;
using System.Web;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace YGoogleMap {
    /// <summary>
    /// ZaldaNia GoogleMap コントロールクラス
    /// </summary>
	[ToolboxData( "<{0}:YCGoogleMapControl runat=server></{0}:YCGoogleMapControl>" ),
    Designer("YGoogleMap.YCGoogleMapControlDesigner, YGoogleMap"),
    ToolboxBitmap(typeof(YCGoogleMapControl), "YCGoogleMapIcon.bmp")]
	public sealed class YCGoogleMapControl : WebControl {

        #region private const 定数
        /// <summary>
        /// Separates the event name from the argument list in the callback query value; the emitted
        /// client script and RenderContents both use it, so a change here keeps both sides in step.
        /// </summary>
        private const string EVENT_SEPERATOR = "_:_";
        /// <summary>
        /// Separates successive arguments, so an argument containing this text arrives on the
        /// server split into two.
        /// </summary>
        private const string EVENT_ARGS_SEPERATOR = "_;_";
        /// <summary>
        /// Query key that marks a request as a map event callback; any occurrence of this text in
        /// the raw query string switches RenderContents to the callback path.
        /// </summary>
        private const string SERVER_EVENT_QUERY = "ZaldaNiaSoftwareGoogleMap";
        /// <summary>
        /// Prefix joined with the control ID to form both the div id and the JavaScript variable
        /// name of the map.
        /// </summary>
        private const string MAP_ID_HEADER = "ZaldaNiaSoftware_Google_Map_";
        /// <summary>
        /// Fixed JavaScript variable name for the center marker, assigned without var; every
        /// control on a page that draws a center marker uses this same name.
        /// </summary>
        private const string CENTER_MARKER_NAME = "marker_ZaldaNiaSoftware_Center";

        /// <summary>
        /// Lower bound in pixels that SetOverviewMapControlSize applies, and also the default size
        /// of the overview control.
        /// </summary>
        private const int MINIMUN_OVERVEW_SIZE = 50;
        #endregion

        #region private フィールド
        /// <summary>
        /// Empty by default, which makes RenderGoogleMap write a message instead of the map.
        /// </summary>
        private string _googleMapKey = string.Empty;
        /// <summary>
        /// Read by ZaldaNiaKeyCheck on every call, so it must be set before the script properties,
        /// whose setters check it immediately.
        /// </summary>
        private string _zaldaNiaKey = string.Empty;

        /// <summary>
        /// Set only through SetCenter; when true a GMarker is placed at the center point.
        /// </summary>
        private bool _drawCenterMarker = false;
        /// <summary>
        /// Set by RenderContents for callback requests; SetCenter and SetOverviewMapControlSize
        /// throw while it is true, and SendJavaScript throws while it is false.
        /// </summary>
        private bool _isServerEvent = false;

        /// <summary>
        /// Default center used until SetCenter is called.
        /// </summary>
        private double _centerLat = 35.681154;
        private double _centerLng = 139.767403;
        /// <summary>
        /// Passed unchanged to setCenter; no range check is made here.
        /// </summary>
        private int _zoom = 4;

        /// <summary>
        /// The small and large navigation controls exclude each other: setting either property to
        /// true clears the other.
        /// </summary>
        private bool _useSmallMapControl = false;
        private bool _useLargeMapControl = false;
        private bool _useMapTypeControl = false;
        private bool _useScaleControl = false;
        /// <summary>
        /// Adds a GOverviewMapControl whose size comes from the two fields below.
        /// </summary>
        private bool _useOverviewMapControl = false;
        private int _overviewMapControlWidth = MINIMUN_OVERVEW_SIZE;
        private int _overviewMapControlHeight = MINIMUN_OVERVEW_SIZE;
        #region ユーザJavaScript

        /// <summary>
        /// Raw JavaScript fragments inserted into the map script; each setter keeps a value only if
        /// the key check passes at that moment and otherwise stores empty text.
        /// </summary>
        private string _mapUserFunctionsScript = string.Empty;
        private string _mapStartScript = string.Empty;
        private string _mapPreparedScript = string.Empty;
        /// <summary>
        /// Listener scripts become the third argument of GEvent.addListener, so each must be a
        /// function expression or function name rather than a statement.
        /// </summary>
        private string _moveStartListenerScript = string.Empty;
        private string _moveListenerScript = string.Empty;
        private string _moveEndListenerScript = string.Empty;
        private string _dragStartListenerScript = string.Empty;
        private string _dragListenerScript = string.Empty;
        private string _dragEndListenerScript = string.Empty;
        private string _zoomEndListenerScript = string.Empty;
        private string _clickListenerScript = string.Empty;
        private string _mapTypeChangedListenerScript = string.Empty;
        private string _addOverlayListenerScript = string.Empty;
        private string _removeOverlayListenerScript = string.Empty;
        private string _clearOverlaysListenerScript = string.Empty;
        #endregion

        // サーバイベント
        private YCGoogleMapEventHandler _raiseGoogleMapEvent;
        #endregion

        /// <summary>
        /// ZaldaNia Softwareキー
        /// </summary>
		[Browsable(true),
		Description("ZaldaNia Softwareのキーです。ZaldaNia Softwareより取得したキーを設定して下さい。")]
		public string ZaldaNiaKey {
			get{ return _zaldaNiaKey; }
			set{ _zaldaNiaKey = value; }
		}

        /// <summary>
        /// YWorksキーのチェックを行う
        /// </summary>
        /// <returns></returns>
        private bool ZaldaNiaKeyCheck() {
            // Returns true only for an exact, case-sensitive match with this literal; the result
            // follows the current ZaldaNiaKey each time it is called.
            if( this.ZaldaNiaKey == "YOUR-LICENSE-KEY" ){
                return true;
            }
            return false;
        }
		
		#region イベント
		/// <summary>
		/// サーバイベントです。
		/// </summary>
		[Browsable(true), 
		Description("Google Mapコントロールのサーバイベントです。")]
		public event YCGoogleMapEventHandler RaiseGoogleMapEvent {
			// Handlers are combined into the private delegate, which RenderContents invokes
			// synchronously during a callback request.
			add {
				this._raiseGoogleMapEvent += value;
			}
			remove {
				this._raiseGoogleMapEvent -= value;
			}
		}
		#endregion

		#region private protectedメソッド
		// メッセージ描画処理
		protected sealed override void RenderContents( HtmlTextWriter output ) {
            // サーバイベント振り分け
            if (this.Page.ClientQueryString.IndexOf(SERVER_EVENT_QUERY) < 0) {
				// Normal render path: the map is written only when Visible is true, and any
				// exception while rendering is replaced by a fixed error message so the rest of
				// the page still renders.
				try {
					if( this.Visible ){
					    // Google Mapスクリプト描画
                        this.RenderGoogleMap(output);
					}
				}
				catch {
					output.Write( @"Google Map コントロールの表示に失敗しました。" );
				}
			}
			else {
				// Recorded before the handler runs, so a handler calling SetCenter gets an
				// exception while SendJavaScript is allowed.
				this.IsServerEvent = true;
				try {
					// Discards buffered page output so the body holds only what handlers write
					// through SendJavaScript, which the client runs with eval.
					this.Page.Response.Clear();
					// GoogleMapイベント実現
					if( this.ZaldaNiaKeyCheck() && this._raiseGoogleMapEvent != null ){
						// Example: the value "click_:_35.6_;_139.7" gives eventName "click" and
						// args {"35.6", "139.7"}; "zoom_:_" gives args holding one empty string. A
						// value with no separator makes IndexOf return -1, and Substring then
						// throws.
						string eventArgs = this.Page.Request.QueryString[SERVER_EVENT_QUERY];
						string eventName = eventArgs.Substring(0, eventArgs.IndexOf(EVENT_SEPERATOR));
						// Start of the argument text, just past the first separator; the event
						// name therefore cannot contain the separator.
						int argPos = eventArgs.IndexOf(EVENT_SEPERATOR)+EVENT_SEPERATOR.Length;
						string argStr = eventArgs.Substring(argPos, eventArgs.Length-argPos);
						// StringSplitOptions.None keeps empty arguments, so positions match the
						// order the client added them with addArg.
						string[] args = argStr.Split( new string[]{ EVENT_ARGS_SEPERATOR}, StringSplitOptions.None );
						// イベント呼び出し
						this._raiseGoogleMapEvent( eventName, args );
					}
				}
				catch( Exception ex ){
					// Exceptions from parsing or from the handler propagate to the page after the
					// finally block runs.
					throw ex;
				}
				finally {
					try {
						// Response.End throws ThreadAbortException by design; it is let through so
						// the request stops after the event response without rendering the rest of
						// the page (Mono does not raise it again after a catch).
						this.Page.Response.End();
					}
					catch( Exception ex ) when( !(ex is System.Threading.ThreadAbortException) ) { }
				}
			}
		}
        #endregion

        #region Code移動
        /// <summary>
        /// Google Map描画
        /// </summary>
        /// <param name="output"></param>
        private void RenderGoogleMap(HtmlTextWriter output)
        {
            StringBuilder sb = null;
            try
            {
                // Googleキーが設定されていないと描画不可
                if (this.GoogleMapKey == "")
                {
                    // An empty key stops rendering with a message and no div or script; a null key
                    // does not equal "" and continues.
                    output.Write("Google Mapキーが設定されていません。");
                    return;
                }

                // Markup is written in stages: the div and the API script tag go straight to the
                // output, while both script blocks are registered as startup scripts that ASP.NET
                // emits near the end of the form.
                sb = new StringBuilder();
                sb.Append("\r\n<!-- Google Map コントロール -->\r\n");

                // CSS構築
                string cssWidth = string.Empty;
                string cssHeight = string.Empty;
                string cssText = string.Empty;
                // Width and Height are added only when positive; Unit.ToString keeps the unit, so
                // 400px and 300px give style="width: 400px; height: 300px;".
                if (this.Width.Value > 0)
                {
                    cssWidth = "width: " + this.Width.ToString().Trim() + ";";
                }
                if (this.Height.Value > 0)
                {
                    if (cssWidth != "") cssHeight += " ";
                    cssHeight += "height: " + this.Height.ToString().Trim() + ";";
                }
                if (cssWidth != "" || cssHeight != "")
                {
                    cssText = " style=\"" + cssWidth + cssHeight + "\"";
                }

                // div描画
                sb.Append("<div id=\"" + this.MapID + "\"" + cssText + "></div>\r\n");

                // Googleスクリプトのインポート
                sb.Append("<script src=\"http://maps.google.com/maps?file=api&v=2&key=" + this.GoogleMapKey + "\" type=\"text/javascript\" charset=\"utf-8\"></script>\r\n\r\n");
                // The API script tag is written right after the div, ahead of the startup scripts,
                // so GBrowserIsCompatible and GMap2 are defined when the map script runs.
                output.Write(sb);
                sb = null;
                // The helper functions are registered under a fixed key with the page type, so
                // several map controls on one page emit them only once.
                if (this.ZaldaNiaKeyCheck())
                {
                    sb = new StringBuilder();
                    sb.Append("\r\n<!-- ZaldaNia Software Google Map Event Script -->\r\n");
                    sb.Append("<script type=\"text/javascript\">\r\n//<![CDATA[\r\n");
                    // httpRequest作成
                    sb.Append("function createHttpRequest(){");
                    sb.Append("if(window.ActiveXObject){");
                    sb.Append("try{return new ActiveXObject('Msxml2.XMLHTTP');} ");
                    sb.Append("catch (e){");
                    sb.Append("try{return new ActiveXObject('Microsoft.XMLHTTP');}");
                    sb.Append("catch (e2){return null;}}}");
                    sb.Append("else if(window.XMLHttpRequest){return new XMLHttpRequest();}");
                    sb.Append("else {return null;}}");
                    // clientからのイベント呼出し簡略化関数
                    sb.Append("function mapEvent(name){");
                    sb.Append("if(name){this.eventName = name;}");
                    sb.Append("else {this.eventName = '';}");
                    sb.Append("this.args = new Array();}");
                    sb.Append("mapEvent.prototype.addArg = function(arg){this.args.push(arg);};");
                    sb.Append("mapEvent.prototype.send = function() {");
                    // Builds "name_:_arg1_;_arg2" to match the parsing in RenderContents; each
                    // argument is URL-encoded so that '&', '+' and '#' reach the server unchanged.
                    sb.Append("var sendArgs = this.eventName + '" + EVENT_SEPERATOR + "'; ");
                    sb.Append("var count = this.args.length;");
                    sb.Append("for (var i = 0; i < count; i++) {");
                    sb.Append("sendArgs += encodeURIComponent(this.args[i]);");
                    sb.Append("if (i < (count - 1)) { sendArgs += '" + EVENT_ARGS_SEPERATOR + "';}}");
                    sb.Append("var httpReq = createHttpRequest();");
                    // The fragment after # is removed and the event key is appended with & or ?,
                    // depending on whether the page already has a query string; page.aspx?id=3#top
                    // becomes page.aspx?id=3&ZaldaNiaSoftwareGoogleMap=...
                    sb.Append("var url = window.location.href;");
                    sb.Append("var sharpPos = url.lastIndexOf('#');");
                    sb.Append("if (sharpPos>-1) url = url.substring(0, sharpPos);");
                    sb.Append("var andChar = '&';");
                    sb.Append("if(window.location.search=='') andChar = '?';");
                    sb.Append("var requestUrl = url + andChar + '" + SERVER_EVENT_QUERY + "=' + sendArgs;");
                    // Only a 200 response is evaluated; this is how script written by
                    // SendJavaScript reaches the map. Other statuses are ignored.
                    sb.Append("httpReq.onreadystatechange = function() { if(httpReq.readyState == 4 && httpReq.status == 200) { eval(httpReq.responseText); } } ;");
                    // Asynchronous GET to the same page, so the page lifecycle runs again on the
                    // server and RenderContents takes the callback path.
                    sb.Append("httpReq.open('GET', requestUrl, true);");
                    sb.Append("httpReq.send('');");
                    sb.Append("};");
                    sb.Append("\r\n//]]>\r\n</script>\r\n\r\n");

                    this.Page.ClientScript.RegisterStartupScript(
                        this.Page.GetType(),
                        "ServerEventFunctions",
                        sb.ToString()
                    );
                    sb = null;
                }
                // The map script runs in this order: user functions, map creation, start script,
                // controls, listeners, center, marker, prepared script. Everything after the user
                // functions sits inside one GBrowserIsCompatible block.
                sb = new StringBuilder();
                sb.Append("\r\n<!-- ZaldaNia Software Google Map Script -->\r\n");
                sb.Append("<script type=\"text/javascript\">\r\n//<![CDATA[\r\n");
                // YWorksライセンスが取得されているか
                if (this.ZaldaNiaKeyCheck() && this.MapUserFunctionsScript != "")
                {
                    // Placed before the compatibility check at the script's top level, so these
                    // functions stay callable from elsewhere on the page.
                    sb.Append(this.MapUserFunctionsScript);
                }
                sb.Append("if (GBrowserIsCompatible()) {");
                // Declared with var at script top level, so the map is a global named after MapID
                // that user scripts and listeners can refer to.
                sb.Append("var " + this.MapID + " = new GMap2(document.getElementById(\"" + this.MapID + "\"));");

                // YWorksライセンスが取得されているか
                if( this.ZaldaNiaKeyCheck() && this.MapStartScript != "" ){
                    // Runs right after the map object exists, before any control, listener or
                    // center is applied.
                    sb.Append(this.MapStartScript);
                }
                // コントローラ追加
                if (this.UseLargeMapControl)
                {
                    // Large is tested before small, but the property setters already keep at most
                    // one of them true.
                    sb.AppendFormat("{0}.addControl(new GLargeMapControl());", this.MapID);
                }
                if (this.UseSmallMapControl)
                {
                    sb.AppendFormat("{0}.addControl(new GSmallMapControl());", this.MapID);
                }
                if (this.UseMapTypeControl)
                {
                    sb.AppendFormat("{0}.addControl(new GMapTypeControl());", this.MapID);
                }
                if (this.UseScaleControl)
                {
                    sb.AppendFormat("{0}.addControl(new GScaleControl());", this.MapID);
                }
                if (this.UseOverviewMapControl)
                {
                    // Width and height are never below 50, because SetOverviewMapControlSize
                    // clamps them and the fields start at 50.
                    sb.AppendFormat("{0}.addControl(new GOverviewMapControl(new GSize(" 
                        + this.OverviewMapControlWidth.ToString().Trim() + ", "
                        + this.OverviewMapControlHeight.ToString().Trim() + ")));", this.MapID);
                }

                // YWorksライセンスが取得されているか
                if( this.ZaldaNiaKeyCheck() ){
                    #region リスナ設定
                    // Each non-empty listener script is attached to the map for the matching
                    // Google Maps event name.
                    if( this.MoveStartListenerScript != "" ){
                        sb.Append("GEvent.addListener(" + this.MapID + ", \"movestart\", " + this.MoveStartListenerScript + ");" );
                    }
                    if( this.MoveListenerScript != "" ){
                        sb.Append("GEvent.addListener(" + this.MapID + ", \"move\", " + this.MoveListenerScript + ");" );
                    }
                    if( this.MoveEndListenerScript != "" ){
                        sb.Append("GEvent.addListener(" + this.MapID + ", \"moveend\", " + this.MoveEndListenerScript + ");" );
                    }
                    if( this.DragStartListenerScript != "" ){
                        sb.Append("GEvent.addListener(" + this.MapID + ", \"dragstart\", " + this.DragStartListenerScript + ");" );
                    }
                    if( this.DragListenerScript != "" ){
                        sb.Append("GEvent.addListener(" + this.MapID + ", \"drag\", " + this.DragListenerScript + ");" );
                    }
                    if( this.DragEndListenerScript != "" ){
                        sb.Append("GEvent.addListener(" + this.MapID + ", \"dragend\", " + this.DragEndListenerScript + ");" );
                    }
                    if( this.ZoomEndListenerScript != "" ){
                        sb.Append("GEvent.addListener(" + this.MapID + ", \"zoomend\", " + this.ZoomEndListenerScript + ");" );
                    }
                    if( this.ClickListenerScript != "" ){
                        sb.Append("GEvent.addListener(" + this.MapID + ", \"click\", " + this.ClickListenerScript + ");" );
                    }
                    if( this.MapTypeChangedListenerScript != "" ){
                        sb.Append("GEvent.addListener(" + this.MapID + ", \"maptypechanged\", " + this.MapTypeChangedListenerScript + ");" );
                    }
                    if( this.AddOverlayListenerScript != "" ){
                        sb.Append("GEvent.addListener(" + this.MapID + ", \"addoverlay\", " + this.AddOverlayListenerScript + ");" );
                    }
                    if( this.RemoveOverlayListenerScript != "" ){
                        sb.Append("GEvent.addListener(" + this.MapID + ", \"removeoverlay\", " + this.RemoveOverlayListenerScript + ");" );
                    }
                    if( this.ClearOverlaysListenerScript != "" ){
                        sb.Append("GEvent.addListener(" + this.MapID + ", \"clearoverlays\", " + this.ClearOverlaysListenerScript + ");" );
                    }
                    #endregion
                }

                // Invariant culture keeps a dot as the decimal separator, e.g. 35.681154, where
                // some server cultures would write a comma and break the GLatLng arguments.
                sb.Append("var point = new GLatLng(" + this.CenterLat.ToString(System.Globalization.CultureInfo.InvariantCulture).Trim() + ", " + this.CenterLng.ToString(System.Globalization.CultureInfo.InvariantCulture).Trim() + ");");
                // The center is set before the marker overlay and the prepared script, because a
                // GMap2 map must have a center before it can be used. The map type is fixed to
                // G_NORMAL_MAP here.
                sb.AppendFormat("{0}.setCenter(point, " + this.Zoom.ToString().Trim() + ",G_NORMAL_MAP);", this.MapID);
                if (this.DrawCenterMarker)
                {
                    sb.Append(CENTER_MARKER_NAME + " = new GMarker(point);");
                    sb.Append(this.MapID + ".addOverlay(" + CENTER_MARKER_NAME + ");");
                }

                // YWorksライセンスが取得されているか
                if( this.ZaldaNiaKeyCheck() && this.MapPreparedScript != "" ){
                    // Runs last, after the center and marker, so it is the first point where the
                    // map is fully usable.
                    sb.Append(this.MapPreparedScript);
                }

                sb.Append("}");
                sb.Append("\r\n//]]>\r\n</script>\r\n");

                // Keyed by control type and ID, so each control registers its own script; a second
                // registration with the same ID is ignored by ASP.NET.
                this.Page.ClientScript.RegisterStartupScript(
                    this.GetType(),
                    "Startup:" + this.ID,
                    sb.ToString()
                );
                sb = null;
            }
            catch (Exception ex)
            {
                sb = null;
                throw ex;
            }
        }
        #endregion

		#region Google Mapプロパティ

        #region public プロパティ（一般公開）

        #region GoogleMap初期化のための情報
        /// <summary>
        /// Google Mapのキーです。Googleより取得したキーを設定して下さい。
        /// </summary>
        [Browsable(true),
        Description("Google Mapのキーです。Googleより取得したキーを設定して下さい。")]
        public string GoogleMapKey
        {
            get { return this._googleMapKey; }
            set { this._googleMapKey = value; }
        }

        /// <summary>
        /// Google Map ID
        /// </summary>
        [Browsable(false)]
        public string MapID
        {
            // Example: ID "Map1" gives "ZaldaNiaSoftware_Google_Map_Map1"; an ID not
            // valid in a JavaScript identifier would break the generated variable.
            get { return YCGoogleMapControl.MAP_ID_HEADER + this.ID; }
        }

        /// <summary>
        /// Google Mapのセンタ緯度
        /// </summary>
        [Browsable(false)]
        public double CenterLat 
        {
            // Read-only here; changed only through SetCenter.
            get { return _centerLat; }
        }

        /// <summary>
        /// Google Mapのセンタ経度
        /// </summary>
        [Browsable(false)]
        public double CenterLng 
        {
            get { return _centerLng; }
        }

        /// <summary>
        /// Google MapのZoom
        /// </summary>
        [Browsable(true),
        Description("地図のズームです。")]
        public int Zoom 
        {
            get { return _zoom; }
            set { _zoom = value; }
        }

        /// <summary>
        /// Small Map Controlを使用するかどうか
        /// </summary>
        [Browsable(true), 
        Description("Small Map Controlを使う場合はtrue")]
        public bool UseSmallMapControl {
            get { return _useSmallMapControl; }
            set { 
                _useSmallMapControl = value;
                if( _useSmallMapControl ){
                    _useLargeMapControl = false;
                }
            }
        }

        /// <summary>
        /// Large Map Controlを使用するかどうか
        /// </summary>
        [Browsable(true), 
        Description("Large Map Controlを使う場合はtrue")]
        public bool UseLargeMapControl {
            get { return _useLargeMapControl; }
            set { 
                _useLargeMapControl = value;
                if( _useLargeMapControl ){
                    _useSmallMapControl = false;
                }
            }
        }

        /// <summary>
        /// Map Type Controlを使用するかどうか
        /// </summary>
        [Browsable(true), 
        Description("Map Type Controlを使う場合はtrue")]
        public bool UseMapTypeControl {
            get { return _useMapTypeControl; }
            set { _useMapTypeControl = value; }
        }

        /// <summary>
        /// Scale Controlを使用するかどうか
        /// </summary>
        [Browsable(true), 
        Description("Scale Controlを使う場合はtrue")]
        public bool UseScaleControl {
            get { return _useScaleControl; }
            set { _useScaleControl = value; }
        }

        /// <summary>
        /// Overview Map Controlを使用するかどうか
        /// </summary>
        [Browsable(true), 
        Description("Overview Map Controlを使う場合はtrue")]
        public bool UseOverviewMapControl {
            get { return _useOverviewMapControl; }
            set { _useOverviewMapControl = value; }
        }

        /// <summary>
        /// Overview Map Controlの横サイズ
        /// </summary>
        [Browsable(false)]
        public int OverviewMapControlWidth {
            // Changed only through SetOverviewMapControlSize, which keeps it at 50 or above.
            get { return _overviewMapControlWidth; }
        }

        /// <summary>
        /// Overview Map Controlの縦サイズ
        /// </summary>
        [Browsable(false)]
        public int OverviewMapControlHeight {
            get { return _overviewMapControlHeight; }
        }

        /// <summary>
        /// センター部にマーカを表示するかどうか
        /// </summary>
        private bool DrawCenterMarker {
            get { return _drawCenterMarker; }
        }

        /// <summary>
        /// サーバイベント中かどうか
        /// </summary>
        private bool IsServerEvent { 
            get { return _isServerEvent; } 
            set { _isServerEvent = value; } 
        }
        #endregion

        #region JavaScript注入プロパティ
        // ユーザ独自の関数を利用できるようにJavaScriptを外部から注入する

        /// <summary>
        /// コントロール内にブラウザ側から呼出し可能なJavaScriptを追加します
        /// </summary>
        [Browsable(false)]
        public string MapUserFunctionsScript
        {
            get { return _mapUserFunctionsScript; }
            // The key is checked when the value is set, so ZaldaNiaKey must be assigned before any
            // of these script properties or the value is dropped as empty.
            set { 
                // YWorksライセンスが取得されているか
                if( this.ZaldaNiaKeyCheck() ){
                    // Stored as given and later inserted unchanged into the script, so it must be
                    // complete JavaScript.
                    _mapUserFunctionsScript = value;
                } else {
                    _mapUserFunctionsScript = string.Empty;
                }
            }
        }

        /// <summary>
        /// ユーザが独自にJavaScriptを、Google Mapコントロールの描画に追加できます。
        /// <para>例） var マップ変数 = new GMap2(document.getElementById(&quot;Map ID&quot;));の直後に挿入されます。</para>
        /// </summary>
        [Browsable(false)]
        public string MapStartScript
        {
            get { return _mapStartScript; }
            set { 
                // YWorksライセンスが取得されているか
                if( this.ZaldaNiaKeyCheck() ){
                    _mapStartScript = value;
                } else {
                    _mapStartScript = string.Empty;
                }
            }
        }

        /// <summary>
        /// ユーザが独自にJavaScriptを、Google Mapコントロールの描画に追加できます。
        /// <para>マップを使うことのできる最初のタイミング！ここに最初に呼び出す処理を追加します。</para>
        /// </summary>
        [Browsable(false)]
        public string MapPreparedScript {
            get { return _mapPreparedScript; }
            set { 
                // YWorksライセンスが取得されているか
                if( this.ZaldaNiaKeyCheck() ){
                    _mapPreparedScript = value;
                } else {
                    _mapPreparedScript = string.Empty;
                }
            }
        }

        /// <summary>
        /// リスナ
        /// </summary>
        [Browsable(false)]
        public string MoveStartListenerScript
        {
            get { return _moveStartListenerScript; }
            set { 
                // YWorksライセンスが取得されているか
                if( this.ZaldaNiaKeyCheck() ){
                    // Same rule as the other script setters: the value survives only if the key
                    // check passes when it is assigned.
                    _moveStartListenerScript = value;
                } else {
                    _moveStartListenerScript = string.Empty;
                }
            }
        }

        /// <summary>
        /// リスナ
        /// </summary>
        [Browsable(false)]
        public string MoveListenerScript
        {
            get { return _moveListenerScript; }
            set {
                // YWorksライセンスが取得されているか
                if( this.ZaldaNiaKeyCheck() ){
                    _moveListenerScript = value;
                } else {
                    _moveListenerScript = string.Empty;
                }
            }
        }

        /// <summary>
        /// リスナ
        /// </summary>
        [Browsable(false)]
        public string MoveEndListenerScript
        {
            get { return _moveEndListenerScript; }
            set {
                // YWorksライセンスが取得されているか
                if( this.ZaldaNiaKeyCheck() ){
                    _moveEndListenerScript = value;
                } else {
                    _moveEndListenerScript = string.Empty;
                }
            }
        }

        /// <summary>
        /// リスナ
        /// </summary>
        [Browsable(false)]
        public string DragStartListenerScript
        {
            get { return _dragStartListenerScript; }
            set {
                // YWorksライセンスが取得されているか
                if( this.ZaldaNiaKeyCheck() ){
                    _dragStartListenerScript = value;
                } else {
                    _dragStartListenerScript = string.Empty;
                }
            }
        }

        /// <summary>
        /// リスナ
        /// </summary>
        [Browsable(false)]
        public string DragListenerScript
        {
            get { return _dragListenerScript; }
            set { 
                // YWorksライセンスが取得されているか
                if( this.ZaldaNiaKeyCheck() ){
                    _dragListenerScript = value;
                } else {
                    _dragListenerScript = string.Empty;
                }
            }
        }

        /// <summary>
        /// リスナ
        /// </summary>
        [Browsable(false)]
        public string DragEndListenerScript
        {
            get { return _dragEndListenerScript; }
            set { 
                // YWorksライセンスが取得されているか
                if( this.ZaldaNiaKeyCheck() ){
                    _dragEndListenerScript = value;
                } else {
                    _dragEndListenerScript = string.Empty;
                }
            }
        }

        /// <summary>
        /// リスナ
        /// </summary>
        [Browsable(false)]
        public string ZoomEndListenerScript
        {
            get { return _zoomEndListenerScript; }
            set { 
                // YWorksライセンスが取得されているか
                if( this.ZaldaNiaKeyCheck() ){
                    _zoomEndListenerScript = value;
                } else {
                    _zoomEndListenerScript = string.Empty;
                }
            }
        }

        /// <summary>
        /// リスナ
        /// </summary>
        [Browsable(false)]
        public string ClickListenerScript
        {
            get { return _clickListenerScript; }
            set { 
                // YWorksライセンスが取得されているか
                if( this.ZaldaNiaKeyCheck() ){
                    _clickListenerScript = value;
                } else {
                    _clickListenerScript = string.Empty;
                }
            }
        }

        /// <summary>
        /// リスナ
        /// </summary>
        [Browsable(false)]
        public string MapTypeChangedListenerScript
        {
            get { return _mapTypeChangedListenerScript; }
            set { 
                // YWorksライセンスが取得されているか
                if( this.ZaldaNiaKeyCheck() ){
                    _mapTypeChangedListenerScript = value;
                } else {
                    _mapTypeChangedListenerScript = string.Empty;
                }
            }
        }

        /// <summary>
        /// リスナ
        /// </summary>
        [Browsable(false)]
        public string AddOverlayListenerScript
        {
            get { return _addOverlayListenerScript; }
            set { 
                // YWorksライセンスが取得されているか
                if( this.ZaldaNiaKeyCheck() ){
                    _addOverlayListenerScript = value;
                } else {
                    _addOverlayListenerScript = string.Empty;
                }
            }
        }

        /// <summary>
        /// リスナ
        /// </summary>
        [Browsable(false)]
        public string RemoveOverlayListenerScript
        {
            get { return _removeOverlayListenerScript; }
            set { 
                // YWorksライセンスが取得されているか
                if( this.ZaldaNiaKeyCheck() ){
                    _removeOverlayListenerScript = value;
                } else {
                    _removeOverlayListenerScript = string.Empty;
                }
            }
        }

        /// <summary>
        /// リスナ
        /// </summary>
        [Browsable(false)]
        public string ClearOverlaysListenerScript
        {
            get { return _clearOverlaysListenerScript; }
            set { 
                // YWorksライセンスが取得されているか
                if( this.ZaldaNiaKeyCheck() ){
                    _clearOverlaysListenerScript = value;
                } else {
                    _clearOverlaysListenerScript = string.Empty;
                }
            }
        }
        #endregion
        #endregion
        #endregion

        #region public メソッド

        /// <summary>
        /// 表示領域のセンタを変更します。
        /// <para>サーバイベント中は実行できません。</para>
        /// </summary>
        /// <param name="lat">緯度</param>
        /// <param name="lng">経度</param>
        public void SetCenter(double lat, double lng)
        {
            // Defaults to no center marker.
            this.SetCenter(lat, lng, false);
        }
        
        /// <summary>
        /// 表示領域のセンタを変更します。
        /// <para>サーバイベント中は実行できません。</para>
        /// </summary>
        /// <param name="lat">緯度</param>
        /// <param name="lng">経度</param>
        /// <param name="drawCenterMarker">センター部に目印を表示するかどうか</param>
        public void SetCenter(double lat, double lng, bool drawCenterMarker)
        {
            // Blocked during callbacks because no map script is rendered then; the client map has
            // to be changed with script sent through SendJavaScript.
            if (this.IsServerEvent)
            {
                throw new YCGoogleMapException("サーバイベント中の呼び出しは無効です。\nGoogle Maps APIを直接実行して下さい。");
            }
            // Values are only stored here; they take effect when RenderGoogleMap writes the
            // startup script.
            _centerLat = lat;
            _centerLng = lng;
            _drawCenterMarker = drawCenterMarker;
        }

        /// <summary>
        /// Overview Map Controlのサイズを設定します。
        /// <para>サイズは、最小50x50までの指定が可能で、下回る場合は、50に動的に置換されます。</para>
        /// </summary>
        /// <param name="width">横</param>
        /// <param name="height">縦</param>
        public void SetOverviewMapControlSize(int width, int height)
        {
            if ( this.IsServerEvent){
                throw new YCGoogleMapException("サーバイベント中の呼び出しは無効です。\nGoogle Maps APIを直接実行して下さい。");
            }
            // Each side is clamped separately, e.g. 30 x 120 becomes 50 x 120; a value of exactly
            // 50 stays 50.
            if( width > MINIMUN_OVERVEW_SIZE )
                _overviewMapControlWidth = width;
            else
                _overviewMapControlWidth = MINIMUN_OVERVEW_SIZE;
            if( height > MINIMUN_OVERVEW_SIZE )
                _overviewMapControlHeight = height;
            else
                _overviewMapControlHeight = MINIMUN_OVERVEW_SIZE;
        }
        #endregion

        #region サーバイベントJavaScript呼出し（記入不可能なプロパティの設定）
        /// <summary>
        /// 任意のスクリプトを送信することができます。
        /// <para>サーバイベント中のみ実行可能です。</para>
        /// </summary>
        /// <param name="script"></param>
        public void SendJavaScript(string script)
        {
            // Valid only inside a callback, after RenderContents has set IsServerEvent, which in
            // practice means from a RaiseGoogleMapEvent handler.
            if ( this.IsServerEvent){
                if (this.ZaldaNiaKeyCheck() == false)
                {
                    throw new YCGoogleMapException("YWorksキーが無効です。\nZaldaNia Softwareよりキーを取得して下さい。");
                }
                // Errors while writing are swallowed and the method returns normally. Because each
                // script is flushed, repeated calls send their scripts one after another, and the
                // browser evaluates the combined text.
                try
                {
                    this.Page.Response.Clear();
                    if (script != "")
                    {
                        this.Page.Response.Output.Write(script);
                        this.Page.Response.Flush();
                    }
                }
                catch { }
                return ;
            }
            throw new YCGoogleMapException("サーバイベント中の以外の呼び出しは無効です。");
        }
        #endregion

    }
}
