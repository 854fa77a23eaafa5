/*
 * Shows and edits the descriptive data of a project held in an NP.Project.ProjectNote: project
 * name, reference code, offices, people in charge and free note text. The constructor stores the
 * object it is given, then LoadData sets translated labels and copies the fields into the text
 * boxes. The edits are copied back only when the window closes after Ok. Closing any other way
 * discards them, because save stays false. No checks are made, so any text, including empty text,
 * is stored as typed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.IO;
using GARVEDOR.Project;
using Microsoft.Win32;

using Helper;

namespace GARVEDOR
{
    /// <summary>
    /// Interaction logic for ProjectNote.xaml
    /// </summary>
    public partial class ProjectNote : Window
    {
        /// <summary>
        /// Assigned from the constructor argument and written by UpdateProjectNote; after the
        /// window closes, the caller reads the edited values here.
        /// </summary>
        public GARVEDOR.Project.ProjectNote projectNote;
        private MainWindow parent;
        private Boolean save;

        public ProjectNote(GARVEDOR.Project.ProjectNote project, MainWindow mw)
        {
            InitializeComponent();
            if (!File.Exists(Helper.Helper.unpackDirectory + "NPicon.ico"))
            {
                Helper.Helper.ExtractIcon("NP");
            }
            this.Icon = BitmapFrame.Create(new Uri(Helper.Helper.unpackDirectory + "NPicon.ico", UriKind.Absolute));
            // Must be set before LoadData, because UpdateGuiInputs reads the fields of
            // projectNote.
            projectNote = project;
            parent = mw;
            LoadData();

        }

        private void LoadData()
        {
            if (!File.Exists(Helper.Helper.unpackDirectory + "NPicon.ico"))
            {
                Helper.Helper.ExtractIcon("NP");
            }
            this.Icon = BitmapFrame.Create(new Uri(Helper.Helper.unpackDirectory + "NPicon.ico", UriKind.Absolute));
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
            // Both person-in-charge labels use the same text key, for design and for construction.
            lblPersonConstruction.Content = Helper.Helper.getWords("0040");
            lblNote.Content = Helper.Helper.getWords("0601");
        }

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
        /// The reverse of UpdateGuiInputs, field for field, so each text box maps to exactly one
        /// property.
        /// </summary>
        private void UpdateProjectNote()
        {
            projectNote.projectName = txtProjectName.Text;
            projectNote.referenceCode= txtReferenceCode.Text;
            projectNote.designOffice = txtDesignOffice.Text;
            projectNote.designPersonInCharge =txtPersonDesign.Text;
            projectNote.constructionOffice =txtCostructionOffice.Text;
            projectNote.constructionPersonInCharge = txtPersonConstruction.Text;
            projectNote.projectNoteText =txtNote.Text;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // The flag is set before Close because Close raises Window_Closing, which copies the
            // edits only when save is true.
            save = true;
            Close();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (save)
            {
                UpdateProjectNote();
            }
        }
                #region GraphicMethods
        private void btn_MouseEnterLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (sender is Button)
            {
                Button mybtn = (Button)sender;
            }
        }
        #endregion


    }//fine classe ProjectNote
}
