/*
 * Dialog for editing the project's descriptive data: name, reference code, the design and
 * construction offices with their persons in charge, and a free note. The constructor stores the
 * given ProjectNote, translates the labels and copies its fields into the text boxes. Edits are
 * written back into that object only in the closing handler, and only after OK has set the save
 * flag, so closing the window any other way leaves the object unchanged.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Helper;


namespace SCREWS
{
    /// <summary>
    /// Interaction logic for ProjectNote.xaml
    /// </summary>
    public partial class ProjectNote : Window
    {
        #region attributes

        /// <summary>
        /// Set only by OK; Window_Closing reads it to decide whether the text boxes are copied
        /// back.
        /// </summary>
        private bool save = false;
        public SCREWS.Project.ProjectNote projectNote;
        private MainWindow parent;
        #endregion

        #region constructors

        public ProjectNote(SCREWS.Project.ProjectNote project, MainWindow mw)
        {
            this.InitializeComponent();

            // Extracts the icon file into the unpack directory the first time it is needed, so
            // that BitmapFrame.Create below has a file to load.
            if (!File.Exists(Helper.Helper.unpackDirectory + "SCREWicon.ico")) Helper.Helper.ExtractIcon("SCREW");
            this.Icon = BitmapFrame.Create(new Uri(Helper.Helper.unpackDirectory + "SCREWicon.ico", UriKind.Absolute));

            this.projectNote = project;
            this.parent = mw;

            // Must run after projectNote is assigned, because UpdateGuiInputs reads from it.
            this.LoadData();
        }
        #endregion

        #region methods

        private void LoadData()
        {
            this.TranslateForm();
            this.UpdateGuiInputs();
        }

        private void TranslateForm()
        {
            this.Title = Helper.Helper.getWords("0006");
            this.btnOK.Content = "Ok";
            this.lblProjectName.Content = Helper.Helper.getWords("0400");
            this.lblReferenceCode.Content = Helper.Helper.getWords("0038");
            this.lblDesignOffice.Content = Helper.Helper.getWords("0039");
            this.lblPersonDesign.Content = Helper.Helper.getWords("0040");
            this.lblCostructionOffice.Content = Helper.Helper.getWords("0041");
            // Both person labels use the same text 0040, one under each office.
            this.lblPersonConstruction.Content = Helper.Helper.getWords("0040");
            this.lblNote.Content = Helper.Helper.getWords("0601");
        }

        private void UpdateGuiInputs()
        {
            this.txtProjectName.Text = this.projectNote.projectName;
            this.txtReferenceCode.Text = this.projectNote.referenceCode;
            this.txtDesignOffice.Text = this.projectNote.designOffice;
            this.txtPersonDesign.Text = this.projectNote.designPersonInCharge;
            this.txtCostructionOffice.Text = this.projectNote.constructionOffice;
            this.txtPersonConstruction.Text = this.projectNote.constructionPersonInCharge;

            this.txtNote.Text = this.projectNote.projectNoteText;
        }

        private void UpdateProjectNote()
        {
            this.projectNote.projectName = this.txtProjectName.Text;
            this.projectNote.referenceCode = this.txtReferenceCode.Text;
            this.projectNote.designOffice = this.txtDesignOffice.Text;
            this.projectNote.designPersonInCharge = this.txtPersonDesign.Text;
            this.projectNote.constructionOffice = this.txtCostructionOffice.Text;
            this.projectNote.constructionPersonInCharge = this.txtPersonConstruction.Text;
            this.projectNote.projectNoteText = this.txtNote.Text;
        }
        #endregion

        #region eventHndling

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.save = true;
            // Close raises Window_Closing, where the save flag set just before triggers the copy
            // back.
            this.Close();

        }
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if(this.save) this.UpdateProjectNote();
        }
        private void btn_MouseEnterLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (sender is Button)
            {
                Button btn = (Button)sender;
            }
        }

        #endregion
    }
}
