/*
 * Builds a fixed-size dialog entirely in code. Five labelled fields are placed in rows, followed
 * by OK and Cancel buttons on a button panel that are wired as the form's accept and cancel
 * buttons. The three combo boxes other than the year take their items from MODISFileInfo's lists.
 * Every field is public, and apart from filling the lists, nothing here sets or reads them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TALTANOR.Common;
using TALTANOR.Common.Control;
using TALTANOR.DataManagement.VisualComponents.Properties;

namespace TALTANOR.DataManagement.VisualComponents
{
    /// <summary>
    /// Edits a scope recording's header (year, make, component, condition) and its file name.
    /// The lists are MODISFileInfo's, so each choice is one the header can store; the years run
    /// from the one after MODISFiles_BaseYear (whose offset 0 is read back as "Other") to next
    /// year.
    /// </summary>
    public class EditLabscopeFileDialog : Form
    {
        public ComboBox m_YearComboBox = new ComboBox();
        public ComboBox m_MakeComboBox = new ComboBox();
        public ComboBox m_ComponentComboBox = new ComboBox();
        public ComboBox m_Condition_ComboBox = new ComboBox();
        public TextBox m_fileNameTextBox = new TextBox();

        public EditLabscopeFileDialog()
        {
            // Counts down so the newest year comes first. The strict > leaves out
            // MODISFiles_BaseYear itself, so with current year Y and base year B the list runs
            // from Y+1 down to B+1, which is Y+1-B entries.
            for (int year = DateTime.Now.Year + 1; year > MODISFileInfo.MODISFiles_BaseYear; year--)
            {
                m_YearComboBox.Items.Add(year.ToString());
            }
            m_MakeComboBox.Items.AddRange(MODISFileInfo.ListOfMakes);
            m_ComponentComboBox.Items.AddRange(MODISFileInfo.ListOfSensors);
            m_Condition_ComboBox.Items.AddRange(MODISFileInfo.ListOfConditions);

            // The two arrays are paired by index, so a new field and its label must go at the same
            // position in both.
            Control[] fields = { m_YearComboBox, m_MakeComboBox, m_ComponentComboBox, m_Condition_ComboBox, m_fileNameTextBox };
            string[] labels = { CommonStrings.Text_Year, CommonStrings.Text_Make, CommonStrings.Text_Component, CommonStrings.Text_Condition, CommonStrings.Text_FileName };
            for (int i = 0; i < fields.Length; i++)
            {
                Label label = new Label();
                label.Text = labels[i];
                label.AutoSize = true;
                // Each row sits 30 pixels below the last, with the label 3 pixels lower than its
                // field. The fifth row (i = 4), the file name, puts the field at y 132 and the
                // label at y 135.
                label.Location = new Point(12, 15 + 30 * i);
                fields[i].Location = new Point(120, 12 + 30 * i);
                fields[i].Width = 260;
                ComboBox comboBox = fields[i] as ComboBox;
                if (comboBox != null)
                {
                    // DropDownList stops the user from typing a value that is not in the list. The
                    // text box is skipped because the as-cast gives null for it.
                    comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                }
                this.Controls.Add(label);
                this.Controls.Add(fields[i]);
            }

            TALTANORDialogButton okButton = new TALTANORDialogButton();
            okButton.ButtonType = ButtonType.Ok;
            okButton.Location = new Point(163, 4);
            TALTANORDialogButton cancelButton = new TALTANORDialogButton();
            cancelButton.ButtonType = ButtonType.Cancel;
            cancelButton.Location = new Point(283, 4);
            TALTANORDialogButtonPanel buttonPanel = new TALTANORDialogButtonPanel();
            buttonPanel.Controls.Add(okButton);
            buttonPanel.Controls.Add(cancelButton);
            this.Controls.Add(buttonPanel);

            // With AcceptButton and CancelButton set, the Enter and Escape keys click these two
            // buttons.
            this.AcceptButton = okButton;
            this.CancelButton = cancelButton;
            this.ClientSize = new Size(400, 200);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Resources.Text_EditLabscope_Title;
        }
    }
}
