// Stand-in for Crownwood DotNetMagic, the outside library of themed forms and wizard controls that
// no registry serves. Only what Setup's SetupForm and SetupMainWindow use: a plain form, and a
// wizard (header with the page's title and subtitle, one page shown at a time, Back/Next/Finish/
// Cancel buttons in the trailer).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;

namespace Crownwood.DotNetMagic.Forms
{
    /// <summary>
    /// A plain Form.
    /// </summary>
    public class DotNetMagicForm : Form
    {
    }

    /// <summary>
    /// A form filled by one WizardControl, whose button clicks and page changes call the virtual
    /// methods below.
    /// </summary>
    public class WizardDialog : DotNetMagicForm
    {
        protected WizardControl WizardControlField;

        public WizardDialog()
        {
            WizardControlField = new WizardControl();
            WizardControlField.Dock = DockStyle.Fill;
            WizardControlField.NextClick += new CancelEventHandler(OnNextClick);
            WizardControlField.CancelClick += new EventHandler(OnCancelClick);
            WizardControlField.WizardPageEnter += new WizardPageHandler(OnWizardPageEnter);
            Controls.Add(WizardControlField);
        }

        public WizardControl WizardControlProperty
        {
            get { return WizardControlField; }
        }

        /// <summary>
        /// Called before Next moves on; a cancelled e keeps the page.
        /// </summary>
        protected virtual void OnNextClick(object sender, CancelEventArgs e)
        {
        }

        protected virtual void OnCancelClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Called after each page change, once the new page is shown.
        /// </summary>
        protected virtual void OnWizardPageEnter(WizardPage wp, WizardControl wc)
        {
        }
    }
}

namespace Crownwood.DotNetMagic.Controls
{
    /// <summary>
    /// Whether a wizard button shows; Default shows it.
    /// </summary>
    public enum Status
    {
        Default,
        Show,
        Hide
    }

    public delegate void WizardPageHandler(WizardPage wp, WizardControl wc);

    /// <summary>
    /// One page of the wizard, with the title and subtitle shown in the header.
    /// </summary>
    public class WizardPage : Panel
    {
        public string CaptionTitle = "";
        public string SubTitle = "";
        public bool FullPage = false;
        public bool Selected = false;
        public string ToolTip = "";
        public Color InactiveBackColor;
        public Color InactiveTextBackColor;
        public Color InactiveTextColor;
        public Color SelectBackColor;
        public Color SelectTextBackColor;
        public Color SelectTextColor;
    }

    /// <summary>
    /// The wizard's pages; AddRange puts them into the control and shows the selected one.
    /// </summary>
    public class WizardPageCollection : List<WizardPage>
    {
        private WizardControl control;

        internal WizardPageCollection(WizardControl control)
        {
            this.control = control;
        }

        public void AddRange(WizardPage[] pages)
        {
            base.AddRange(pages);
            foreach (WizardPage page in pages)
            {
                page.Dock = DockStyle.Fill;
                control.Controls.Add(page);
                // Docked last, so the page fills what the header and trailer leave.
                page.BringToFront();
            }
            control.SelectedIndex = control.SelectedIndex;
        }
    }

    /// <summary>
    /// Header, the selected page and the trailer with the Back, Next, Finish and Cancel buttons.
    /// </summary>
    public class WizardControl : UserControl
    {
        public Panel HeaderPanel = new Panel();
        public Panel TrailerPanel = new Panel();
        public Button NextButton = new Button();
        public WizardPageCollection WizardPages;
        public Image Picture;
        public string Title = "";
        public Font TitleFont = Control.DefaultFont;
        public string ButtonCloseText = "";
        public string ButtonHelpText = "";
        public string ButtonUpdateText = "";
        public Status ShowHelpButton = Status.Hide;
        public Status ShowUpdateButton = Status.Hide;

        public event CancelEventHandler NextClick;
        public event EventHandler CancelClick;
        public event WizardPageHandler WizardPageEnter;

        private Button backButton = new Button();
        private Button finishButton = new Button();
        private Button cancelButton = new Button();
        // Back, Next, Finish, Cancel: laid out from the right in this order.
        private Button[] buttons;
        private Status[] shows = new Status[4];
        private int selectedIndex = 0;

        public WizardControl()
        {
            WizardPages = new WizardPageCollection(this);
            buttons = new Button[] { backButton, NextButton, finishButton, cancelButton };
            foreach (Button button in buttons)
            {
                button.Size = new Size(75, 23);
                button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                TrailerPanel.Controls.Add(button);
            }
            HeaderPanel.Paint += new PaintEventHandler(HeaderPanel_Paint);
            NextButton.Click += delegate
            {
                CancelEventArgs e = new CancelEventArgs();
                if (NextClick != null) NextClick(NextButton, e);
                if (!e.Cancel && selectedIndex < WizardPages.Count - 1) SelectedIndex = selectedIndex + 1;
            };
            backButton.Click += delegate
            {
                if (selectedIndex > 0) SelectedIndex = selectedIndex - 1;
            };
            cancelButton.Click += delegate
            {
                if (CancelClick != null) CancelClick(cancelButton, EventArgs.Empty);
            };
            finishButton.Click += delegate { FindForm().Close(); };
            Controls.Add(HeaderPanel);
            Controls.Add(TrailerPanel);
        }

        public string ButtonBackText { get { return backButton.Text; } set { backButton.Text = value; } }
        public string ButtonNextText { get { return NextButton.Text; } set { NextButton.Text = value; } }
        public string ButtonFinishText { get { return finishButton.Text; } set { finishButton.Text = value; } }
        public string ButtonCancelText { get { return cancelButton.Text; } set { cancelButton.Text = value; } }

        public Status ShowBackButton { get { return shows[0]; } set { shows[0] = value; LayoutButtons(); } }
        public Status ShowNextButton { get { return shows[1]; } set { shows[1] = value; LayoutButtons(); } }
        public Status ShowFinishButton { get { return shows[2]; } set { shows[2] = value; LayoutButtons(); } }
        public Status ShowCancelButton { get { return shows[3]; } set { shows[3] = value; LayoutButtons(); } }

        /// <summary>
        /// Shows the page at that index, then calls WizardPageEnter. A page change made from inside
        /// WizardPageEnter stands: nothing of the outer change runs after it.
        /// </summary>
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                selectedIndex = value;
                if (value < 0 || value >= WizardPages.Count) return;
                for (int i = 0; i < WizardPages.Count; i++)
                {
                    WizardPages[i].Selected = i == value;
                    WizardPages[i].Visible = i == value;
                }
                LayoutButtons();
                HeaderPanel.Invalidate();
                if (WizardPageEnter != null) WizardPageEnter(WizardPages[value], this);
            }
        }

        private void LayoutButtons()
        {
            backButton.Enabled = selectedIndex > 0;
            int x = TrailerPanel.Width - 10;
            for (int i = buttons.Length - 1; i >= 0; i--)
            {
                buttons[i].Visible = shows[i] != Status.Hide;
                if (shows[i] == Status.Hide) continue;
                x -= buttons[i].Width + 10;
                buttons[i].Location = new Point(x, (TrailerPanel.Height - buttons[i].Height) / 2);
            }
        }

        private void HeaderPanel_Paint(object sender, PaintEventArgs e)
        {
            if (Picture != null)
            {
                e.Graphics.DrawImage(Picture, HeaderPanel.Width - Picture.Width - 10, (HeaderPanel.Height - Picture.Height) / 2);
            }
            if (selectedIndex < 0 || selectedIndex >= WizardPages.Count) return;
            WizardPage page = WizardPages[selectedIndex];
            e.Graphics.DrawString(page.CaptionTitle, TitleFont, Brushes.Black, 12, 8);
            e.Graphics.DrawString(page.SubTitle, Font, Brushes.Black, new RectangleF(24, 34, HeaderPanel.Width - 40, 28));
        }
    }
}
