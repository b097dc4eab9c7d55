/*
 * Holds the record of a batch file for panels: database and batch identifiers, file name and path,
 * creation and update dates with the modifying user, a description, a reference status, a command
 * type and the target panels. Each property reads and writes its private field with no checks, so
 * nulls and any values are kept as given. Being abstract, it is only created through a derived
 * type.
 */
using System;
using WeR.Infrastructure.Interfaces.Panel;

namespace BL.Settings.FtpManager
{
    public abstract class BasePanelBatchFileData : IBasePanelBatchFileData
    {
        #region Fields

        private int _DbId;
        private Guid _BatchId;
        private string _FileName;
        private string _FilePath;
        private DateTime _UpdatedDate;
        private DateTime _CreatedDate;
        private string _ModifiedByUserName;
        private string _Description;
        private BatchCommandReferencesStatus _BatchCommandReferencesStatus;
        private PanelBatchFileCommandTypeEnum _PanelBatchFileCommandType;
        private IBatchPanelsCollection _BatchPanelsCollection;

        #endregion Fields

        #region Public Properties

        /// <summary>
        /// Nothing here assigns values, so until set DbId reads 0, BatchId reads Guid.Empty and
        /// both dates read DateTime.MinValue.
        /// </summary>
        public int DbId { get => _DbId; set => _DbId = value; }
        public Guid BatchId { get => _BatchId; set => _BatchId = value; }
        public string FileName { get => _FileName; set => _FileName = value; }
        public string FilePath { get => _FilePath; set => _FilePath = value; }
        public DateTime UpdatedDate { get => _UpdatedDate; set => _UpdatedDate = value; }
        public DateTime CreatedDate { get => _CreatedDate; set => _CreatedDate = value; }
        public string ModifiedByUserName { get => _ModifiedByUserName; set => _ModifiedByUserName = value; }
        public string Description { get => _Description; set => _Description = value; }
        public BatchCommandReferencesStatus BatchCommandReferencesStatus { get => _BatchCommandReferencesStatus; set => _BatchCommandReferencesStatus = value; }
        public PanelBatchFileCommandTypeEnum PanelBatchFileCommandType { get => _PanelBatchFileCommandType; set => _PanelBatchFileCommandType = value; }
        /// <summary>
        /// The setter stores the given reference itself, so changes made through another holder of
        /// that collection show here too.
        /// </summary>
        public IBatchPanelsCollection BatchPanelsCollection { get => _BatchPanelsCollection; set => _BatchPanelsCollection = value; }

        #endregion Public Properties

        #region Public Members

        public bool Validate()
        {
            throw new NotImplementedException();
        }

        #endregion Public Members
    }
}
