namespace Shared
{
    /// <summary>The product's shared enumerations. Several names of one value are kept as the modules spell them.</summary>
    public class Enumerators
    {
        public enum ReturnCodes { eSuccess = 1, eUnexpected = -1, MethodFailed = -2 }
        public enum AsyncDataLoad { PwkSpace }
        /// <summary>DOC_INFO.DOC_STATUS values (0 in work, 1 approved, 2 released, 3 obsolete; as built follows them).</summary>
        public enum AssemblyDrawingStatus { LatestReleased = 2, AsBuilt = 4 }
        public enum CanChangePlant { No = 0, Yes = 1 }
        public enum CustomObject { PART = 2 }
        public enum EntityTypes { PARTS = 2 }
        public enum FormID { PartMaster, ExcelPartEdit }
        /// <summary>PLANT_OBJECTS.OPERATION_TYPE: Creation / Extended. Public (the part search's default) is every part of the plant, as All.</summary>
        public enum ObjectSharingStatus { All, Creation, Extended, Public = All }
        /// <summary>Object types of the workspace views and field views.</summary>
        public enum ObjectType { PART = 2, PROP = 5, BOMDocuments = 6 }
        public enum Objects { Part = 2, PART = Part }
        public enum PartType { PART = 2 }
        public enum Part_Actions { Create, ApprovalWorkFlow, Reject, REVISE, Revise = REVISE, OBSOLETE, REVOKE, Delete, Check_In, Check_Out }
        public enum Part_Obj_Relation { Link = 0, LINK = Link, REFER = 1, Doc_Part = 2 }
        /// <summary>PART_MASTER.PART_STATUS values. This order makes the runtime name 0 "WIP", as the modules compare it.</summary>
        public enum Part_Status { None = -1, InWork = 0, WIP = 0, Evolution = 0, Approved = 1, Released = 2, Obsolete = 3, Deleted = 4 }
        public enum Part_Used_In { Part_BOM, ECR, Factory_Orders }
        public enum SearchIds { UOM, PartType, Part_Type = PartType, PartShape, Shape = PartShape, sSHAPE = PartShape, SourceSearch, sSOURCE = SourceSearch, VendorSearch }
        public enum SearchSelection { Single, SINGLE = Single, SingleType = Single, InSingleSelection = Single, Multiple }
        public enum Security { Denied = 0, Allowed = 1 }
        public enum WorkFlowProcess { NoProcess }
        public enum YesNo { No = 0, Yes = 1 }

        public class Document
        {
            public enum CorrespondenceDisplayMode { BrowseAll }
        }

        public class Mail
        {
            public enum ExternalMailList { None, PARTCREATE, PARTDELETE, PARTREJECT, PARTREVISE, PARTCHECKIN, PARTCHECKOUT }
        }
    }

    /// <summary>The enumerations of the product's object gateway.</summary>
    public class NucleusEnumerators
    {
        /// <summary>PartsCategory: the part genealogy (GENEALOGY.OBJECT / LEVEL_MASTER.OBJECT of the part tree, as Enumerators.Objects.Part).</summary>
        public enum Nucleus_Objects { Part = 2, PART = Part, Parts = Part, PartMaster = Part, PARTNO = Part, PartsCategory = Part }
        public enum ReturnCode_Nucleus { Successfull = 1, Successful = Successfull, Success = Successfull, Completed = 2, Failed = -1, GENERALERROR = -2 }
        public enum SecurityAccess { None, Read, Create, Edit, Delete, Approve }

        public class Control_Settings
        {
            public enum Auto_Generation_Number { NO = 0, YES = 1 }
        }

        public class Document
        {
            public enum DocumentType { ExcelImportOnline }
        }

        public class Part
        {
            public enum Security { Edit, APPROVE }
        }

        public class WorkFlow
        {
            public enum Operations { CompleteWFProcess }
            public enum RobosActivateOn { Completed }
        }
    }
}
