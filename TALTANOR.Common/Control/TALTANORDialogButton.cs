using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TALTANOR.Common.Properties;
using System.Resources;

namespace TALTANOR.Common.Control
{
    /// <summary>
    /// Dialog button with a standard size and margins. Its ButtonType sets text, icon and
    /// DialogResult together.
    /// </summary>
    public class TALTANORDialogButton : Button
    {
        #region Private Vars

        /// <summary>
        /// Member variable to store the Buton type for changing the text and icon for the button.
        /// </summary>
        private ButtonType m_buttonType;

        private System.Windows.Forms.ImageList imageListButtons;
        private System.ComponentModel.IContainer components;


        #endregion


        #region Constructors and public properties

        /// <summary>
        /// Initializes a new instance of the <see cref="TALTANORDialogButton"/> class.
        /// </summary>
        public TALTANORDialogButton()
            : base()
        {
            // Must run first because it creates imageListButtons, which is assigned to ImageList
            // below.
            InitializeComponent();
            // Initialize Visual Properties
            m_buttonType = ButtonType.None;
            ImageList = imageListButtons;

            ImageAlign = ContentAlignment.MiddleLeft;
            Size = new Size(100, 28);                                       // Standard Size
            // Together with the 28-pixel height, the 5-pixel top and bottom margins fit the
            // 38-pixel TALTANORDialogButtonPanel (28 + 5 + 5 = 38).
            Margin = new Padding(10, 5, 10, 5);                            // at least 10 pixels to the right and left between buttons        
        }




        /// <summary>
        /// Initializes a new instance of the <see cref="TALTANORDialogButton"/> class
        /// with a container
        /// </summary>
        /// <param name="container">Container</param>
        public TALTANORDialogButton(System.ComponentModel.IContainer container)
            : this()
        {
            container.Add(this);
        }


        /// <summary>
        /// Sets Text, Image (localized) and DialogResult to predefined types
        /// </summary>
        [Category("Appearance")]
        [Description("Sets Text, Image (localized) and DialogResult to predefined types")]
        [DefaultValue(ButtonType.None)]
        public ButtonType ButtonType
        {
            get
            {
                return m_buttonType;
            }
            set
            {
                // Every assignment reapplies text, icon and DialogResult, replacing any Text set
                // earlier for Ok, Cancel and Apply.
                SetButtonType(value);
            }
        }


        #endregion


        #region Private functions and properties

        // Set Predefined Type
        private void SetButtonType(ButtonType buttonType)
        {
            m_buttonType = buttonType;

            switch (buttonType)
            {
                case ButtonType.Ok:
                    Text = Common_Resources.Text_Button_Ok;
                    // The ButtonIconList values are used as indexes, so they must match the key
                    // order in imageListButtons: apply 0, cancel 2, ok 4.
                    ImageIndex = (int)Common.ButtonIconList.okicon16x16;
                    DialogResult = DialogResult.OK;
                    break;

                case ButtonType.Cancel:
                    Text = Common_Resources.Text_Button_Cancel;
                    ImageIndex = (int)Common.ButtonIconList.cancelicon16x16;
                    DialogResult = DialogResult.Cancel;
                    break;

                case ButtonType.Apply:
                    Text = Common_Resources.Text_Button_Apply;
                    ImageIndex = (int)Common.ButtonIconList.applyicon16x16;
                    // Apply gives the same DialogResult as Ok, so clicking it on a modal form
                    // closes the form with OK.
                    DialogResult = DialogResult.OK;
                    break;

                case ButtonType.None:
                // Existing text is kept. The control Name is used only when Text is empty.
                default:
                    // use button name if not set
                    if (string.IsNullOrEmpty(Text))
                    {
                        Text = Name;
                    }
                    Image = null;
                    DialogResult = DialogResult.None;
                    break;
            } /*end switch(buttonType)*/
        } /*end SetButtonType(ButtonType buttonType)*/


        #endregion

        protected override void Dispose(bool disposing)
        {
            // Disposing components also disposes imageListButtons, which was created inside it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TALTANORDialogButton));
            this.imageListButtons = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // imageListButtons
            // 
            this.imageListButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListButtons.ImageStream")));
            this.imageListButtons.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListButtons.Images.SetKeyName(0, "tripoli_button_apply_16x16.png");
            this.imageListButtons.Images.SetKeyName(1, "tripoli_button_apply_16x16_inactive.png");
            this.imageListButtons.Images.SetKeyName(2, "tripoli_button_cancel_16x16.png");
            this.imageListButtons.Images.SetKeyName(3, "tripoli_button_cancel_16x16_inactive.png");
            this.imageListButtons.Images.SetKeyName(4, "tripoli_button_ok_16x16.png");
            this.imageListButtons.Images.SetKeyName(5, "tripoli_button_ok_16x16_inactive.png");
            this.ResumeLayout(false);

        }
        #endregion
    }
}
