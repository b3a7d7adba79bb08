/*
 * Enumerations shared by the business logic. Because many ReturnCodes names are aliases, SUCCESS
 * equals OK and ERR_FAILURE equals FAILURE in comparisons. ToString of such a value may print any
 * of its names. StandardBOM is an alias of BOM, value 1.
 */
namespace WBizLogics
{
    /// <summary>The business logic's enumerations. The return codes keep every spelling the modules use: 1 is success, -1 failure.</summary>
    public class CEnum
    {
        public enum ReturnCodes
        {
            SUCCESS = 1, Success = 1, S_OK = 1, OK = 1, ASUCCESS = 1, NO_ERROR = 1,
            ERROR = -1, ErrorCode = -1, eFAILED = -1, FAILED = -1, FAILURE = -1, AFAIL = -1, E_FAIL = -1,
            ERR_FAILURE = -1, INT_ERROR = -1, RetFatalError = -1, UnknownError = -1
        }
        public enum Action { add, edit }
        public enum BOMCategory { BOM = 1, StandardBOM = BOM, ASSEMBLY = 2 }
        public enum CustomType { TEXT = 1, NUMBER = 2, FLOAT = 3, DATE = 4 }
        public enum ImportOperationMode { PART_IMPORT, ATTRIBUTE_IMPORT }
        public enum MessageBoxResult { None, OK }
        public enum ObjectType { PARTMST_PROP = 5 }
        public enum RevisionSeries { Part = 2 }
    }
}
