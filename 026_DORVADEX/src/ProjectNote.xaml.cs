/*
 * Shows and edits the descriptive data of a DORVADEX project (DORVADEX.Project.ProjectNote):
 * project name, reference code, offices, people in charge and free note text. The edits are
 * copied back into the object it was given only when the window closes after Ok; the caller reads
 * projectNote after ShowDialog.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using Helper;

namespace DORVADEX
{
    /// <summary>
    /// Interaction logic for ProjectNote.xaml
    /// </summary>
    public partial class ProjectNote : Window
    {
        /// <summary>
        /// Holds the note the window shows and edits. UpdateProjectNote writes the text boxes back
        /// into it, and the caller reads this field after ShowDialog returns.
        /// </summary>
        public DORVADEX.Project.ProjectNote projectNote;
        /// <summary>
        /// Only btnOK_Click sets this. Closing the window any other way leaves it false, so
        /// Window_Closing drops the edits.
        /// </summary>
        private bool save;

        public ProjectNote(DORVADEX.Project.ProjectNote project, MainWindow mw)
        {
            InitializeComponent();
            // The icon is extracted only when no file exists at this path. ExtractIcon writes to
            // the same unpackDirectory + program + "icon.ico" path that the next line loads as an
            // absolute Uri.
            if (!File.Exists(Helper.Helper.unpackDirectory + mw.program + "icon.ico")) Helper.Helper.ExtractIcon(mw.program);
            this.Icon = BitmapFrame.Create(new Uri(Helper.Helper.unpackDirectory + mw.program + "icon.ico", UriKind.Absolute));
            // This must be assigned before UpdateGuiInputs runs, because that method reads every
            // field of it.
            projectNote = project;
            TranslateForm();
            UpdateGuiInputs();
        }

        private void TranslateForm()
        {
            Title = Helper.Helper.getWords("0006");
            btnOK.Content = "Ok";
            lblProjectName.Content = Helper.Helper.getWords("0400");
            lblReferenceCode.Content = Helper.Helper.getWords("0038");
            lblDesignOffice.Content = Helper.Helper.getWords("0039");
            lblPersonDesign.Content = Helper.Helper.getWords("0040");
            lblCostructionOffice.Content = Helper.Helper.getWords("0041");
            lblPersonConstruction.Content = Helper.Helper.getWords("0040");
            lblNote.Content = Helper.Helper.getWords("0601");
        }

        /// <summary>
        /// Copies the note into the boxes. UpdateProjectNote is the exact reverse, field for field.
        /// </summary>
        private void UpdateGuiInputs()
        {
            txtProjectName.Text = projectNote.projectName;
            txtReferenceCode.Text = projectNote.referenceCode;
            txtDesignOffice.Text = projectNote.designOffice;
            txtPersonDesign.Text = projectNote.designPersonInCharge;
            txtCostructionOffice.Text = projectNote.constructionOffice;
            txtPersonConstruction.Text = projectNote.constructionPersonInCharge;
            txtNote.Text = projectNote.projectNoteText;
        }

        /// <summary>
        /// The reverse of UpdateGuiInputs. It overwrites every field with the box text, even a box
        /// the user never touched.
        /// </summary>
        private void UpdateProjectNote()
        {
            projectNote.projectName = txtProjectName.Text;
            projectNote.referenceCode = txtReferenceCode.Text;
            projectNote.designOffice = txtDesignOffice.Text;
            projectNote.designPersonInCharge = txtPersonDesign.Text;
            projectNote.constructionOffice = txtCostructionOffice.Text;
            projectNote.constructionPersonInCharge = txtPersonConstruction.Text;
            projectNote.projectNoteText = txtNote.Text;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            save = true;
            Close();
        }

        /// <summary>
        /// Runs on every close, whether it was Ok or not. It copies the edits only when save was
        /// set by Ok.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (save) UpdateProjectNote();
        }
    }
}
