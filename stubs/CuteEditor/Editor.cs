// Stand-in for the third-party CuteEditor HTML editor control, which no registry serves:
// a plain textarea that shows Text and takes the posted text back. Nothing more.
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CuteEditor
{
	public class Editor : WebControl, IPostBackDataHandler
	{
		public Editor() : base(HtmlTextWriterTag.Textarea) { }

		public string Text
		{
			get { return (string)ViewState["Text"] ?? ""; }
			set { ViewState["Text"] = value; }
		}

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
			base.AddAttributesToRender(writer);
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			writer.Write(HttpUtility.HtmlEncode(Text));
		}

		public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			Text = postCollection[postDataKey];
			return false;
		}

		public void RaisePostDataChangedEvent() { }
	}
}
