/*
 * Supplies the design-time preview for the map control. Instead of loading a map, it returns a
 * gray placeholder div sized from the control's Width and Height and labeled with its ID.
 */
#region Using Directives
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;
using System.Web.UI.WebControls;
#endregion

namespace YGoogleMap {
    /// <summary>
    /// デザイナー
    /// </summary>
    public sealed class YCGoogleMapControlDesigner : System.Web.UI.Design.ControlDesigner {

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public YCGoogleMapControlDesigner(){}

        /// <summary>
        /// HTML取得
        /// </summary>
        /// <returns>表示するHTML文章</returns>
        public override string GetDesignTimeHtml(){

            WebControl ctrl;
            string html;

            try {
                // Component is the control being designed; the cast relies on this designer being
                // attached to a WebControl, as the map control's Designer attribute does.
                ctrl = (WebControl)Component;
                // An unset Width or Height gives an empty Unit string, leaving that style value
                // blank, so the div falls back to its default size.
                html = @"<div style='width:" +ctrl.Width.ToString().Trim() +"; height: "+ctrl.Height.ToString().Trim() +"; background-color: #DDDDDD;'>";
                html += "ZaldaNia Software Google Map Control : " + ctrl.ID + "\r\n";
                html += @"</div>" + "\r\n";
                ctrl = null;

                return html;

            } catch (Exception ex){
                ctrl = null;
                throw (ex);
            }

        }
    }
}
