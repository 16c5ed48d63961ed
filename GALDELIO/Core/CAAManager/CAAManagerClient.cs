using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;

namespace GALDELIO.Core.CAAManager
{
    /// <summary>
    /// The CAA data a machine function works on, with the transformations for it.
    /// </summary>
    [ComVisible(false)]
    public class CAAManagerClient
    {
        private CAAManagerData myData = new CAAManagerData();
        private readonly CAATransformationBuilder myTransformationBuilder = new CAATransformationBuilder();

        public CAAManagerData Data
        {
            get { return myData; }
            set { myData = value ?? new CAAManagerData(); }
        }

        public CAAManagerData ManagerData
        {
            get { return myData; }
        }

        public CAATransformationBuilder TransformationBuilder
        {
            get { return myTransformationBuilder; }
        }

        public void AddScalingAlgorithm(double theScalingFactor)
        {
            myTransformationBuilder.AddScalingAlgorithm(theScalingFactor);
        }

        public Result LoadDataFromFile(string theFileName, bool isShowErrorMessages)
        {
            return CAAFileReaderWriter.LoadDataFromFile(theFileName, ref myData) ? Result.OK : Result.FAILURE_LOAD_CORRECTION_FILE;
        }

        /// <summary>Shows the data points in a modal table.</summary>
        public void ShowDialog()
        {
            ShowDialog(GALDELIO.Core.Client.IContracts.Enumerations.ID.DialogID.ImportSaveData, GALDELIO.Core.Client.IContracts.Enumerations.State.DialogState.Input);
        }

        public void ShowDialog(GALDELIO.Core.Client.IContracts.Enumerations.ID.DialogID theDialog, GALDELIO.Core.Client.IContracts.Enumerations.State.DialogState theState)
        {
            using (Form aForm = new Form { Text = theDialog.ToString() })
            {
                aForm.Controls.Add(new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, DataSource = myData.DataPoints.ToList() });
                aForm.ShowDialog();
            }
        }

        #region Loading and saving through a file dialog

        /// <summary>Loads the data from a file the user selects.</summary>
        public Result LoadDataFromFile()
        {
            using (OpenFileDialog aDialog = new OpenFileDialog())
                return aDialog.ShowDialog() == DialogResult.OK ? LoadDataFromFile(aDialog.FileName, true) : Result.CANCELED;
        }

        /// <summary>Saves the data to a file the user selects.</summary>
        public Result SaveDataToFile()
        {
            using (SaveFileDialog aDialog = new SaveFileDialog())
            {
                if (aDialog.ShowDialog() != DialogResult.OK)
                    return Result.CANCELED;
                return CAAFileReaderWriter.SaveDataToFile(myData, myData.CurrentFileType, aDialog.FileName) ? Result.OK : Result.eERR_CAN_NOT_WRITE_FILE;
            }
        }

        #endregion
    }
}
