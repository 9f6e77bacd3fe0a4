/*
 * Hosts the rich-text editor as a local page from the application's htmEdit folder and keeps its
 * HTML in a field. Html, and the page once it has loaded, push that text into the page through the
 * script function setContent. Page script can call the public methods back through
 * window.external, because the control registers itself as ObjectForScripting.
 */
namespace Selvetix.PearlTodo.WinUI.Controls
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    [ComVisible(true)]
    public sealed class UcHtmlEdit : WebBrowser
    {
        private string _html = string.Empty;

        public UcHtmlEdit()
        {
            // ComVisible on the class is what lets the browser expose this object to page script.
            this.ObjectForScripting = this;
        }

        public void Load()
        {
            // In the designer, no page is loaded.
            if (this.DesignMode)
            {
                return;
            }

            var fileName = Application.StartupPath + @"\htmEdit\i.html";

            this.Url = new Uri(fileName, UriKind.Absolute);

            this.Html = this._html;
        }

        protected override void OnDocumentCompleted(WebBrowserDocumentCompletedEventArgs e)
        {
            base.OnDocumentCompleted(e);
            // The page loads after Load returns, so the text is pushed again once it is there.
            this.Html = this._html;
        }

        [Description("编辑器内容"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Html
        {
            get { return _html; }
            set
            {
                _html = value;

                // Before a document exists, only the field is updated, and the loaded page gets it
                // later.
                if (this.Document == null)
                {
                    return;
                }

                this.Document.InvokeScript("setContent", new object[] { this._html });
            }
        }

        public string GetContent()
        {
            return this._html;
        }

        public void RequestContent(string htm)
        {
            // Stores the text without calling setContent, so the page is not refreshed.
            this._html = htm;
        }
    }
}
