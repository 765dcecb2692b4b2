// Stand-in for the DevExpress wizard that the activation wizard uses (DevExpress is served by no
// registry here), on Windows Forms, with only the members the wizard calls. WizardControl shows
// a header (image, the page's caption and its description, introduction or finish text), the
// selected page, and Back, Next (Finish on a completion page) and Cancel buttons. It keeps only
// the selected page among its child controls: Mono's Form.ValidateChildren validates every
// nested field, those on hidden pages too, and the wizard's Validator would then refuse every page.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraWizard
{
    public delegate void WizardCommandButtonClickEventHandler(object sender, WizardCommandButtonClickEventArgs e);

    /// <summary>
    /// Handled set by a handler keeps the wizard from moving to the next or previous page itself.
    /// </summary>
    public class WizardCommandButtonClickEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public class WizardImageOptions
    {
        public Image Image { get; set; }
    }

    public class BaseWizardPage : Panel
    {
        public BaseWizardPage()
        {
            this.Dock = DockStyle.Fill;
        }

        public bool AllowBack { get; set; } = true;

        public bool AllowCancel { get; set; } = true;

        internal virtual string HeaderText
        {
            get { return string.Empty; }
        }
    }

    public class WizardPage : BaseWizardPage
    {
        public string DescriptionText { get; set; }

        internal override string HeaderText
        {
            get { return this.DescriptionText; }
        }
    }

    public class WelcomeWizardPage : BaseWizardPage
    {
        public string IntroductionText { get; set; }

        public string ProceedText { get; set; }

        internal override string HeaderText
        {
            get { return this.IntroductionText + Environment.NewLine + Environment.NewLine + this.ProceedText; }
        }
    }

    public class CompletionWizardPage : BaseWizardPage
    {
        public string FinishText { get; set; }

        public string ProceedText { get; set; }

        internal override string HeaderText
        {
            get { return this.FinishText + Environment.NewLine + Environment.NewLine + this.ProceedText; }
        }
    }

    public class WizardControl : Control, ISupportInitialize
    {
        private readonly PictureBox picture = new PictureBox { Dock = DockStyle.Left, Width = 72, SizeMode = PictureBoxSizeMode.Zoom };
        private readonly Label caption = new Label { Dock = DockStyle.Top, Height = 24 };
        private readonly Label description = new Label { Dock = DockStyle.Fill };
        private readonly Button backButton = new Button { Width = 90 };
        private readonly Button nextButton = new Button { Width = 90 };
        private readonly Button cancelButton = new Button { Width = 90 };
        private BaseWizardPage selectedPage;

        public WizardControl()
        {
            var header = new Panel { Dock = DockStyle.Top, Height = 80 };
            header.Controls.AddRange(new Control[] { this.description, this.caption, this.picture });
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { this.cancelButton, this.nextButton, this.backButton });
            this.Controls.AddRange(new Control[] { header, buttons });
            this.backButton.Click += (sender, e) => this.Step(this.PrevClick, -1);
            this.nextButton.Click += (sender, e) =>
            {
                if (this.selectedPage is CompletionWizardPage)
                    this.FinishClick?.Invoke(this, new CancelEventArgs());
                else
                    this.Step(this.NextClick, 1);
            };
            this.cancelButton.Click += (sender, e) => this.CancelClick?.Invoke(this, new CancelEventArgs());
        }

        public event WizardCommandButtonClickEventHandler NextClick;

        public event WizardCommandButtonClickEventHandler PrevClick;

        public event CancelEventHandler CancelClick;

        public event CancelEventHandler FinishClick;

        public List<BaseWizardPage> Pages { get; } = new List<BaseWizardPage>();

        public WizardImageOptions ImageOptions { get; } = new WizardImageOptions();

        public string NextText { get; set; }

        public string PreviousText { get; set; }

        public string CancelText { get; set; }

        public string FinishText { get; set; }

        public BaseWizardPage SelectedPage
        {
            get { return this.selectedPage; }
            set
            {
                this.Controls.Remove(this.selectedPage);
                this.selectedPage = value;
                this.Controls.Add(value);
                value.BringToFront();
                this.caption.Text = value.Text;
                this.description.Text = value.HeaderText;
                this.picture.Image = this.ImageOptions.Image;
                this.backButton.Text = this.PreviousText;
                this.backButton.Enabled = value.AllowBack && this.Pages.IndexOf(value) > 0;
                this.nextButton.Text = value is CompletionWizardPage ? this.FinishText : this.NextText;
                this.cancelButton.Text = this.CancelText;
                this.cancelButton.Enabled = value.AllowCancel;
            }
        }

        public void BeginInit()
        {
        }

        /// <summary>
        /// Takes the pages out of the child controls, then shows the first one.
        /// </summary>
        public void EndInit()
        {
            foreach (BaseWizardPage page in this.Pages)
                this.Controls.Remove(page);
            this.SelectedPage = this.Pages[0];
        }

        private void Step(WizardCommandButtonClickEventHandler handler, int step)
        {
            var e = new WizardCommandButtonClickEventArgs();
            handler?.Invoke(this, e);
            int index = this.Pages.IndexOf(this.selectedPage) + step;
            if (!e.Handled && index >= 0 && index < this.Pages.Count)
                this.SelectedPage = this.Pages[index];
        }
    }
}
