/*
 * Holds a person's personal, contact, login and organisational details for concrete subclasses and
 * saves them to the Person table with SQL text built by string concatenation and sent through
 * clsDataAccessFunctions. Subclasses fill the properties and call CreatePerson, UpdatePerson or
 * DeletePerson. Where needed, those first run CheckForUnique, then write Person, mirror a subset
 * into OrgPerson__Info and keep Person_Role_Mapping in step with AddRoles. LeafID is the shared
 * key: CreatePerson sets it from the insert result, GetByID loads it with the rest of the row, and
 * every later update, delete or role insert targets that id. Zero-valued foreign ids are written
 * as SQL NULL and read back as zero, and the loaded password is remembered so an unchanged value
 * is not passed through Encrypt a second time.
 */
using System;
using System.Data;
using System.Text;
using RALNETEC.DataAccess;


namespace HRMS
{
    /// <summary>
    /// Abstract, so only subclass instances exist, and the create, update and delete entry points
    /// are protected for those subclasses to call. Each instance stands for at most one Person row
    /// at a time, identified by LeafID.
    /// </summary>
    public abstract class Person
    {
        /// <summary>
        /// Stored as a long but only ever written through the byte ClassID setter, so the checked
        /// cast in the ClassID getter cannot overflow.
        /// </summary>
        private long _mbtClassId;
        private PersonType _mbtSubClassID;
        private int _miLeafID;
        private DateTime _mdtCreationDate;
        private string _msName;
        private string _msShortName;
        private string _msRegistrationNo;
        private DateTime _mdtRegistrationDate;
        private string _msRegistrationYear;
        private string _msAmount;
        private string _msAddress;
        private string _msCity;
        private string _msState;
        private string _msZip;
        private string _msEmail;
        private string _msPhone;
        private string _msFax;
        private string _msMobile;
        private string _msDescription;
        private int _miDeptID;
        private int _miDesignID;
        private string _msCategory;
        private string _msLoginNm;
        private string _msPassword;
        private int _miOrgID;
        private int _miOfficeID;
        private int _miRoleID;
        private DateTime _mdtCreatedOn;
        private DateTime _mdtModifiedOn;
        private int _miCreatedOfficeID;
        private int _miModifiedOfficeID;
        private byte _mbtCreatedByClsID;
        private int _miCreatedByID;
        private int _miCreatedRoleID;
        private byte _mbtModifiedByClsID;
        private int _miModifiedByID;
        private int _miModifiedRoleID;
        private byte _mbtStatus;

        private bool _mbGender;
        private byte _mbtMaritalStatus;
        private string _msFatherName;
        private string _msMotherName;
        private DateTime _mdtHomeTownDeclarationDate;
        private int _miHomeTownLocationId;
        private string _msMothertongue;
        private string _msLanguagesKnown;
        private string _msNationality;
        private int _miReleigionId;
        private string _msPANNumber;
        private string _msPermanentAddress;
        private int _miPermanentLocationId;
        private string _msPermanentAddressPincode;
        private string _msCurrentAddress;
        private int _miCurrentAddressLocationId;
        private string _msCurrentAddressPinCode;
        private string _msBloodGroup;
        private decimal _mdHeight;
        private string _msIdentificationMark;
        /// <summary>
        /// Role ids supplied through AddRoles; null until a caller assigns an array.
        /// </summary>
        private Array _maRoles;
        private DateTime _mdtLeaveConcessionFromDate;
        private DateTime _mdtLeaveConcessionToDate;
        private string _msResPhone;
        private string _msFirmName;
        private int _miPrefix;

        private string _msQualification;
        private string _msVerificationCode;
        private short _miIsMobileVerified;
        private string _Initials;
        private int _miIsApplicant;
        private int _miIsEmpaneled;
        private string _msImageName;
        private string _msPublicKey;
        private long _mlPostID;
        private DateTime _mdtValidUpTo;
        private string _msAadharNo;
        private int _miFirmID;

        private string msRegTempNo;
        /// <summary>
        /// The Password value exactly as Init_Person read it from the row; null until a row has
        /// been loaded. UpdatePersonTable compares Password with it to decide whether Password
        /// still holds the stored form or is new input that must go through Encrypt.
        /// </summary>
        private string _msStoredPassword;

        /// <summary>
        /// Only these four strings start empty; every other string property starts null.
        /// CreatePerson and UpdatePerson call LoginNm.Trim() without a null test, so LoginNm must
        /// not be set back to null before saving.
        /// </summary>
        public Person()
        {
            _msLoginNm = "";
            _msPassword = "";
            _msResPhone = "";
            _msFirmName = "";
        }


        /// <summary>
        /// Role ids to link in Person_Role_Mapping on create or update. Entries whose
        /// Convert.ToString result is empty, null entries included, are skipped; the rest must
        /// convert with Convert.ToInt32, so 7 and "7" both give role 7. Leaving it null on update
        /// keeps the person's existing mappings untouched.
        /// </summary>
        public Array AddRoles
        {
            set { _maRoles = value; }
            get { return _maRoles; }
        }


        /// <summary>
        /// Zero means no office. The save methods write NULL for 0, and Init_Person turns a NULL
        /// column back into 0.
        /// </summary>
        public int OfficeID
        {
            get { return _miOfficeID; }
            set
            {
                _miOfficeID = value;
            }
        }


        /// <summary>
        /// Same zero-means-NULL rule as OfficeID, applied both in Person and in the OrgPerson__Info
        /// mirror row.
        /// </summary>
        public int RoleID
        {
            get { return _miRoleID; }
            set
            {
                _miRoleID = value;
            }
        }

        /// <summary>
        /// Saved to and loaded from the RegTempNo column; loading turns a NULL into an empty
        /// string.
        /// </summary>
        public string RegTempNo
        {
            get { return msRegTempNo; }
            set { msRegTempNo = value; }
        }

        #region  Variables

        /// <summary>
        /// Written as PersonClsID by every insert and update and read back from that column with a
        /// byte cast.
        /// </summary>
        public byte ClassID
        {
            set { _mbtClassId = value; }
            get { return checked((byte)_mbtClassId); }
        }
        /// <summary>
        /// Saved as the enum's integer value in PersonSubClsID, so Architect is written as 6, and
        /// cast back to PersonType on load.
        /// </summary>
        public PersonType SubClassID
        {
            set { _mbtSubClassID = value; }
            get { return _mbtSubClassID; }
        }

        /// <summary>
        /// The PersonId of the row this object stands for. CreatePerson sets it from the insert
        /// result, while Init_Person and GetPersonByLoginID set it from a loaded row. Update,
        /// delete and role-mapping calls put it in their WHERE clause or values, so it must be set
        /// before any of them runs.
        /// </summary>
        public int LeafID
        {
            set { _miLeafID = value; }
            get { return _miLeafID; }
        }
        public DateTime CreationDate
        {
            set { _mdtCreationDate = value; }
            get { return _mdtCreationDate; }
        }
        /// <summary>
        /// The only string saved with an N before its quoted literal, so SQL Server reads it as a
        /// Unicode literal. ShortName and the other strings are sent as plain literals.
        /// </summary>
        public string Name
        {
            set { _msName = value; }
            get { return _msName; }
        }
        public string ShortName
        {
            set { _msShortName = value; }
            get { return _msShortName; }
        }
        /// <summary>
        /// CreatePerson rejects a non-blank value already present in Person. It is tested for null
        /// before Trim because the constructor leaves it null.
        /// </summary>
        public string RegistrationNo
        {
            set { _msRegistrationNo = value; }
            get { return _msRegistrationNo; }
        }
        public DateTime RegistrationDate
        {
            set { _mdtRegistrationDate = value; }
            get { return _mdtRegistrationDate; }
        }
        /// <summary>
        /// Kept as text and written as a quoted literal, not as a number.
        /// </summary>
        public string RegistrationYear
        {
            set { _msRegistrationYear = value; }
            get { return _msRegistrationYear; }
        }
        /// <summary>
        /// Kept as text and written as a quoted literal, so any numeric formatting is up to the
        /// caller.
        /// </summary>
        public string Amount
        {
            set { _msAmount = value; }
            get { return _msAmount; }
        }
        public string Address
        {
            set { _msAddress = value; }
            get { return _msAddress; }
        }
        public string City
        {
            set { _msCity = value; }
            get { return _msCity; }
        }
        public string State
        {
            set { _msState = value; }
            get { return _msState; }
        }
        public string Zip
        {
            set { _msZip = value; }
            get { return _msZip; }
        }
        public string Email
        {
            set { _msEmail = value; }
            get { return _msEmail; }
        }
        public string Phone
        {
            set { _msPhone = value; }
            get { return _msPhone; }
        }
        public string Fax
        {
            set { _msFax = value; }
            get { return _msFax; }
        }
        public string Mobile
        {
            set { _msMobile = value; }
            get { return _msMobile; }
        }
        public string Description
        {
            set { _msDescription = value; }
            get { return _msDescription; }
        }
        /// <summary>
        /// Written as NULL in DeptID when 0, and read back as 0 when the column is NULL.
        /// </summary>
        public int DepartmentID
        {
            set { _miDeptID = value; }
            get { return _miDeptID; }
        }
        /// <summary>
        /// Written as NULL in DesignID when 0. Because the FilledPosts recount matches on DesignID,
        /// a person saved with 0 here is counted under no sanctioned post.
        /// </summary>
        public int DesignationID
        {
            set { _miDesignID = value; }
            get { return _miDesignID; }
        }
        public string Category
        {
            set { _msCategory = value; }
            get { return _msCategory; }
        }
        /// <summary>
        /// Blank after Trim means no uniqueness check is made. A non-blank value must not match
        /// another Person row's LoginNm, compared as a quoted literal.
        /// </summary>
        public string LoginNm
        {
            set { _msLoginNm = value; }
            get { return _msLoginNm; }
        }
        /// <summary>
        /// Holds clear input before a save, or the stored form after GetByID. CreatePerson always
        /// passes it through Encrypt, while UpdatePersonTable does so only when it differs from the
        /// value that was loaded.
        /// </summary>
        public string Password
        {
            set { _msPassword = value; }
            get { return _msPassword; }
        }
        public int OrgId
        {
            set { _miOrgID = value; }
            get { return _miOrgID; }
        }
        /// <summary>
        /// Written only by CreatePerson. UpdatePersonTable has no Created* columns in its SET list,
        /// so these keep their inserted values.
        /// </summary>
        public int CreatedOfficeID
        {
            set { _miCreatedOfficeID = value; }
            get { return _miCreatedOfficeID; }
        }
        /// <summary>
        /// Byte value written unquoted into CreatedByClsID at insert time only.
        /// </summary>
        public byte CreatedByClsID
        {
            set { _mbtCreatedByClsID = value; }
            get { return _mbtCreatedByClsID; }
        }
        public int CreatedByID
        {
            set { _miCreatedByID = value; }
            get { return _miCreatedByID; }
        }
        /// <summary>
        /// Byte value written unquoted into ModifiedByClsID on both insert and update.
        /// </summary>
        public byte ModifiedByClsID
        {
            set { _mbtModifiedByClsID = value; }
            get { return _mbtModifiedByClsID; }
        }
        public int ModifiedByID
        {
            set { _miModifiedByID = value; }
            get { return _miModifiedByID; }
        }
        /// <summary>
        /// Written only on insert. Its value comes from the caller, and nothing here sets it
        /// automatically.
        /// </summary>
        public DateTime CreatedOn
        {
            set { _mdtCreatedOn = value; }
            get { return _mdtCreatedOn; }
        }
        /// <summary>
        /// Written on insert and on every update exactly as the caller left it. The code does not
        /// stamp the current time itself.
        /// </summary>
        public DateTime ModifiedOn
        {
            set { _mdtModifiedOn = value; }
            get { return _mdtModifiedOn; }
        }
        /// <summary>
        /// UpdatePersonStatus also changes this column, directly by id, without going through this
        /// property.
        /// </summary>
        public byte Status
        {
            set { _mbtStatus = value; }
            get { return _mbtStatus; }
        }


        /// <summary>
        /// Saved as the result of bool.GetHashCode, which is 1 for true and 0 for false, and read
        /// back with a bool cast.
        /// </summary>
        public bool Gender
        {
            set { _mbGender = value; }
            get { return _mbGender; }
        }
        public byte MaritalStatus
        {
            set { _mbtMaritalStatus = value; }
            get { return _mbtMaritalStatus; }
        }
        public string FatherName
        {
            set { _msFatherName = value; }
            get { return _msFatherName; }
        }
        public string MotherName
        {
            set { _msMotherName = value; }
            get { return _msMotherName; }
        }

        public DateTime HomeTownDeclarationDate
        {
            set { _mdtHomeTownDeclarationDate = value; }
            get { return _mdtHomeTownDeclarationDate; }
        }
        public int HomeTownLocationId
        {
            set { _miHomeTownLocationId = value; }
            get { return _miHomeTownLocationId; }
        }
        public string Mothertongue
        {
            set { _msMothertongue = value; }
            get { return _msMothertongue; }
        }
        public string LanguagesKnown
        {
            set { _msLanguagesKnown = value; }
            get { return _msLanguagesKnown; }
        }
        public string Nationality
        {
            set { _msNationality = value; }
            get { return _msNationality; }
        }
        public string PANNumber
        {
            set { _msPANNumber = value; }
            get { return _msPANNumber; }
        }
        public string PermanentAddress
        {
            set { _msPermanentAddress = value; }
            get { return _msPermanentAddress; }
        }
        public int PermanentLocationId
        {
            set { _miPermanentLocationId = value; }
            get { return _miPermanentLocationId; }
        }
        public string PermanentAddressPincode
        {
            set { _msPermanentAddressPincode = value; }
            get { return _msPermanentAddressPincode; }
        }
        public string CurrentAddress
        {
            set { _msCurrentAddress = value; }
            get { return _msCurrentAddress; }
        }
        public int CurrentAddressLocationId
        {
            set { _miCurrentAddressLocationId = value; }
            get { return _miCurrentAddressLocationId; }
        }
        public int ReleigionId
        {
            set { _miReleigionId = value; }
            get { return _miReleigionId; }
        }
        public string CurrentAddressPinCode
        {
            set { _msCurrentAddressPinCode = value; }
            get { return _msCurrentAddressPinCode; }
        }
        public string BloodGroup
        {
            set { _msBloodGroup = value; }
            get { return _msBloodGroup; }
        }
        /// <summary>
        /// Concatenated into the SQL as an unquoted number rather than through GetQuote.
        /// </summary>
        public decimal Height
        {
            set { _mdHeight = value; }
            get { return _mdHeight; }
        }
        public string IdentificationMark
        {
            set { _msIdentificationMark = value; }
            get { return _msIdentificationMark; }
        }
        public DateTime LeaveConcessionFromDate
        {
            set { _mdtLeaveConcessionFromDate = value; }
            get { return _mdtLeaveConcessionFromDate; }
        }
        public DateTime LeaveConcessionToDate
        {
            set { _mdtLeaveConcessionToDate = value; }
            get { return _mdtLeaveConcessionToDate; }
        }

        /// <summary>
        /// When greater than zero, the pair OrgId and PostID must be unique in Person. Zero or less
        /// skips that check, and the value is still written as is.
        /// </summary>
        public long PostID
        {
            set { _mlPostID = value; }
            get { return _mlPostID; }
        }


        /// <summary>
        /// Starts as an empty string and is saved in the ResPhone column alongside Phone.
        /// </summary>
        public string ResPhone
        {
            set { _msResPhone = value; }
            get { return _msResPhone; }
        }
        /// <summary>
        /// Starts as an empty string. It is written to Person only, not to the OrgPerson__Info
        /// mirror.
        /// </summary>
        public string FirmName
        {
            set { _msFirmName = value; }
            get { return _msFirmName; }
        }
        /// <summary>
        /// Stored in the NamePrefix column, not in a column called Prefix.
        /// </summary>
        public int Prefix
        {
            set { _miPrefix = value; }
            get { return _miPrefix; }
        }

        public string Qualification
        {
            set { _msQualification = value; }
            get { return _msQualification; }
        }
        public string VerificationCode
        {
            set { _msVerificationCode = value; }
            get { return _msVerificationCode; }
        }
        /// <summary>
        /// Read back with a direct short cast, so the column must return a 16-bit integer and must
        /// not be NULL.
        /// </summary>
        public short IsMobileVerified
        {
            set { _miIsMobileVerified = value; }
            get { return _miIsMobileVerified; }
        }

        public string Initials
        {
            set { _Initials = value; }
            get { return _Initials; }
        }
        /// <summary>
        /// Read back with a direct DateTime cast, so a NULL ValidUpTo column makes loading throw.
        /// </summary>
        public DateTime ValidUpTo
        {
            set { _mdtValidUpTo = value; }
            get { return _mdtValidUpTo; }
        }

        /// <summary>
        /// Integer flag written unquoted into IsApplicant and loaded with an int cast.
        /// </summary>
        public int IsApplicant
        {
            set { _miIsApplicant = value; }
            get { return _miIsApplicant; }
        }
        public int IsEmpaneled
        {
            set { _miIsEmpaneled = value; }
            get { return _miIsEmpaneled; }
        }
        public string ImageName
        {
            set { _msImageName = value; }
            get { return _msImageName; }
        }
        /// <summary>
        /// Stored as a quoted string and loaded with ToString, so NULL becomes empty.
        /// </summary>
        public string PublicKey
        {
            set { _msPublicKey = value; }
            get { return _msPublicKey; }
        }

        public string AadharNo
        {
            set { _msAadharNo = value; }
            get { return _msAadharNo; }
        }
        /// <summary>
        /// Written unquoted on insert. Loading uses an int cast, so the column must not be NULL.
        /// </summary>
        public int FirmID
        {
            set { _miFirmID = value; }
            get { return _miFirmID; }
        }

        /// <summary>
        /// Declared apart from the other fields. The insert and update statements read this field
        /// directly rather than the CouncilRegNum property.
        /// </summary>
        private string msCouncilRegNum;
        public string CouncilRegNum
        {
            set { msCouncilRegNum = value; }
            get { return msCouncilRegNum; }
        }

        #endregion

        /// <summary>
        /// Validates uniqueness, inserts the Person row, mirrors it into OrgPerson__Info and adds
        /// role mappings, then returns the new id. Each step is a separate data-access call. A
        /// failure raises an exception and skips the later steps, so a failing mirror or role
        /// insert leaves the Person row already written.
        /// </summary>
        protected int CreatePerson()
        {
            int returnValue = default(int);
            try
            {
                // This instance encrypts Password for the insert below.
                CoUtility.Security f = new CoUtility.Security();

                // The uniqueness checks run before any write, so a duplicate stops the create with
                // CheckForUnique's exception and nothing is inserted. No data types are passed
                // here, so OrgId and PostID go into the WHERE clause unquoted, for example OrgId=3
                // AND PostID=45.
                if (PostID > 0)
                {
                    string[] lsFeildsArray = new string[2];
                    string[] lsValuesArray = new string[2];

                    lsFeildsArray[0] = "OrgId";
                    lsFeildsArray[1] = "PostID";
                    lsValuesArray[0] = OrgId.ToString();
                    lsValuesArray[1] = PostID.ToString();

                    CheckForUnique("Person", lsFeildsArray, lsValuesArray);
                }

                // Blank login names skip the check. A non-blank one is compared as a quoted
                // literal because of the ALPHANUMERIC type.
                if (LoginNm.Trim() != "")
                {
                    string[] lsFeildsArray = new string[1];
                    string[] lsValuesArray = new string[1];

                    lsFeildsArray[0] = "LoginNm";
                    lsValuesArray[0] = LoginNm;

                    CheckForUnique("Person", lsFeildsArray, lsValuesArray, "", "", "ALPHANUMERIC");
                }
                // Checked only on create, and only when the value is non-null and non-blank.
                if (RegistrationNo != null && RegistrationNo.Trim() != "")
                {
                    string[] lsFeildsArray = new string[1];
                    string[] lsValuesArray = new string[1];

                    lsFeildsArray[0] = "RegistrationNo";
                    lsValuesArray[0] = RegistrationNo;

                    CheckForUnique("Person", lsFeildsArray, lsValuesArray, "", "", "ALPHANUMERIC");
                }

                // One batch: the INSERT, then a recount that sets FilledPosts on every
                // Office_SanctionPosts row to the number of Person rows sharing its OfficeID and
                // DesignID. The eight id columns DesignID, DeptID, OfficeID, RoleID,
                // HomeTownLocationId, ReleigionId, PermanentLocationId and
                // CurrentAddressLocationId get NULL when their property is 0. For example,
                // DepartmentID 0 gives NULL and 14 gives 14. AddData's return value, cast to int,
                // becomes LeafID, and the mirror row and role mappings below are keyed on it.
                LeafID = (int)RALNETEC.DataAccess.clsDataAccessFunctions.AddData(

                    "INSERT INTO Person"
                    + "(PersonClsID,PersonSubClsID,CreatedOfficeID, "
                    + "IdCrDt,Name,ShortName,FirmName,RegistrationNo, "
                    + "RegistrationDate,RegistrationYear,Amount,Address, "
                    + "City,State,Zip,Email,Phone,ResPhone,Fax,Mobile,"
                    + "Description,DesignID,DeptID, "
                    + "Category,LoginNm,Password,OrgID,OfficeID,RoleID,CreatedOn,ModifiedOn, "
                    + "CreatedByClsID,CreatedByID, ModifiedByClsID,ModifiedByID,Status, Gender, "
                    + "MaritalStatus,FatherName,MotherName, "
                    + "HomeTownDeclarationDate, HomeTownLocationId,Mothertongue,LanguagesKnown, "
                    + "Nationality, "
                    + " ReleigionId,PANNumber,PermanentAddress, "
                    + "PermanentLocationId,PermanentAddressPincode,CurrentAddress, "
                    + "CurrentAddressLocationId,CurrentAddressPinCode, "
                    + "BloodGroup,Height,IdentificationMark,LeaveConcessionFromDate,LeaveConcessionToDate, "
                    + "PostID,NamePrefix, Qualification,VerificationCode, IsMobileVerified, "
                    + " Initials,ValidUpTo, "
                    + " IsApplicant , IsEmpaneled , ImageName , PublicKey, AadharNo,FirmID,RegTempNo,CouncilRegNum) "
                    + "VALUES ("

                    //Common Feilds For Every Person
                    + ClassID + ", " + SubClassID.GetHashCode() + ", "
                    + CreatedOfficeID + ",  "
                    + clsFunctions.GetQuote(CreationDate) + ", N"
                    + clsFunctions.GetQuote(Name) + ","
                    + clsFunctions.GetQuote(ShortName) + ","
                    + clsFunctions.GetQuote(FirmName) + ","
                    + clsFunctions.GetQuote(RegistrationNo) + ", "
                    + clsFunctions.GetQuote(RegistrationDate) + ", "
                    + clsFunctions.GetQuote(RegistrationYear) + ","
                    + clsFunctions.GetQuote(Amount) + ", "
                    + clsFunctions.GetQuote(Address) + " , "
                    + clsFunctions.GetQuote(City) + ","
                    + clsFunctions.GetQuote(State) + ","
                    + clsFunctions.GetQuote(Zip) + ", "
                    + clsFunctions.GetQuote(Email) + ", "
                    + clsFunctions.GetQuote(Phone) + ", "
                    + clsFunctions.GetQuote(ResPhone) + ", "
                    + clsFunctions.GetQuote(Fax) + ","
                    + clsFunctions.GetQuote(Mobile) + ","
                    + clsFunctions.GetQuote(Description) + ","

                    + ((double.Parse(DesignationID.ToString()) == 0) ? "NULL" : DesignationID.ToString())

                    + ","


                    + ((double.Parse(DepartmentID.ToString()) == 0) ? "NULL" : DepartmentID.ToString())

                    + ","

                    + clsFunctions.GetQuote(Category) + ","
                    + clsFunctions.GetQuote(LoginNm) + ","
                    + clsFunctions.GetQuote(f.Encrypt(Password)) + ", "
                    + OrgId + ","
                    + ((double.Parse(OfficeID.ToString()) == 0) ? "NULL" : OfficeID.ToString())
                    + ","

                    + ((double.Parse(RoleID.ToString()) == 0) ? "NULL" : RoleID.ToString())
                    + ","

                    + clsFunctions.GetQuote(CreatedOn) + " , "
                    + clsFunctions.GetQuote(ModifiedOn) + ", "
                    + CreatedByClsID + ", "
                    + CreatedByID + ", "
                    + ModifiedByClsID + ","
                    + ModifiedByID + ","
                    + Status + " , "
                    + Gender.GetHashCode() + ", "
                    + MaritalStatus + " ,"
                    + clsFunctions.GetQuote(FatherName) + ","
                    + clsFunctions.GetQuote(MotherName) + ","
                    + clsFunctions.GetQuote(HomeTownDeclarationDate) + ","
                    + ((double.Parse(HomeTownLocationId.ToString()) == 0) ? "Null" : HomeTownLocationId.ToString())

                    + ","
                    + clsFunctions.GetQuote(Mothertongue) + " , "
                    + clsFunctions.GetQuote(LanguagesKnown) + ","
                    + clsFunctions.GetQuote(Nationality) + ", "

                    + ((double.Parse(ReleigionId.ToString()) == 0) ? "NULL" : ReleigionId.ToString())

                    + ","
                    + clsFunctions.GetQuote(PANNumber) + " , "
                    + clsFunctions.GetQuote(PermanentAddress) + ","
                    + ((double.Parse(PermanentLocationId.ToString()) == 0) ? "NULL" : PermanentLocationId.ToString()) + " , "

                    + clsFunctions.GetQuote(PermanentAddressPincode) + " , "
                    + clsFunctions.GetQuote(CurrentAddress) + " ,"
                    + ((double.Parse(CurrentAddressLocationId.ToString()) == 0) ? "NULL" : CurrentAddressLocationId.ToString()) + " ,"
                    + clsFunctions.GetQuote(CurrentAddressPinCode) + " ,"
                    + clsFunctions.GetQuote(BloodGroup) + " ,"
                    + Height + " , "
                    + clsFunctions.GetQuote(IdentificationMark) + ", "
                    + clsFunctions.GetQuote(LeaveConcessionFromDate) + ", "
                    + clsFunctions.GetQuote(LeaveConcessionToDate) + ", "
                    + PostID + ", "
                     + Prefix + ", "
                    + clsFunctions.GetQuote(Qualification) + ", "
                    + clsFunctions.GetQuote(VerificationCode) + ", "
                    + IsMobileVerified + ", "
                    + clsFunctions.GetQuote(Initials) + ", "
                    + clsFunctions.GetQuote(ValidUpTo) + ", "
                    + IsApplicant + ", "
                    + IsEmpaneled + ", "
                    + clsFunctions.GetQuote(ImageName) + ", "
                    + clsFunctions.GetQuote(PublicKey) + ", "
                    + clsFunctions.GetQuote(AadharNo) + ","
                    + FirmID + ","
                    + clsFunctions.GetQuote(RegTempNo) + ","
                    + clsFunctions.GetQuote(msCouncilRegNum) + ") ; " +

                    "UPDATE Office_SanctionPosts "
                    + " SET FilledPosts = ( "
                    + "SELECT COUNT(PersonID) from PERSON \r\n"
                    + " WHERE Person.OfficeID = Office_SanctionPosts.OfficeID "
                    + " AND  Person.DesignID = Office_SanctionPosts.DesignationID )",
                    "Person", "DataSource");

                // Mirrors the name, contact, login and role fields into OrgPerson__Info under Id =
                // LeafID. It has to run after the Person insert because it needs the LeafID
                // produced there, and UpdatePersonTable later keeps the same columns in step.
                string lsSQL = "INSERT INTO OrgPerson__Info " +
                "(ClsId,SubClsId, Id, Name, ShortName, Email, Phone, LoginNm " +
                ",Fax,Mobile,RoleID)  " +
                "VALUES (" + ClassID + ", " + SubClassID.GetHashCode() + ", " +
                LeafID + ", " + clsFunctions.GetQuote(Name) + "," + clsFunctions.GetQuote(ShortName) + "," +
                clsFunctions.GetQuote(Email) + ", " + clsFunctions.GetQuote(Phone) + ", " +
                clsFunctions.GetQuote(LoginNm) + ","
                 + clsFunctions.GetQuote(Fax) + "," + clsFunctions.GetQuote(Mobile) + ","
                + (((double.Parse(RoleID.ToString()) == 0) ? "NULL" : RoleID.ToString()))
                 + " )";

                RALNETEC.DataAccess.clsDataAccessFunctions.UpdateData(lsSQL, "DataSource");


                // The id is fixed as the result before role mapping starts; a failing role insert
                // still raises rather than returning it.
                returnValue = LeafID;
                // Each non-empty entry becomes one Person_Role_Mapping row for the new LeafID. A
                // role listed twice is inserted twice.
                if ((AddRoles != null))
                {
                    int i = 0;
                    // For an empty array the upper bound is -1, so the loop body never runs.
                    for (i = 0; i <= checked(AddRoles.Length - 1); i++)
                    {
                        if (Convert.ToString(AddRoles.GetValue(i)) != "")
                        {
                            Insert_PersonRoleMapping(Convert.ToInt32(AddRoles.GetValue(i)));
                        }
                    }
                }

                return returnValue;

            }
            catch (Exception exc)
            {
                // Records the exception in the VB runtime Err object and re-raises it with Err's
                // number, source and description. Callers therefore still receive an exception,
                // built from those values rather than exc itself.
                Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(exc);
                Microsoft.VisualBasic.Information.Err().Raise(Microsoft.VisualBasic.Information.Err().Number,
                    Microsoft.VisualBasic.Information.Err().Source,
                    Microsoft.VisualBasic.Information.Err().Description);
            }
            return returnValue;
        }

        private bool DuplicateName(string psPersonName)
        {
            bool returnValue = default(bool);

            try
            {
                string lsSQL =
                  "SELECT PersonId FROM Person WHERE "

                  + " Name = " + clsFunctions.GetQuote(psPersonName)
                  + " AND PersonClsID= " + ClassID + " AND "
                  + " PersonSubClsID = " + (int)SubClassID
                  + ""
                  + (LeafID > 0 ? "AND PersonId <> " + LeafID + " " : "");

                Object loTemp = RALNETEC.DataAccess.clsDataAccessFunctions.GetValue(lsSQL, "DataSource");
                if ((loTemp != null))
                {
                    returnValue = true;
                }
                else
                {
                    returnValue = false;
                }
            }
            catch (Exception exc)
            {
            }

            return returnValue;

        }

        private bool DuplicateShortName(string psPersonShortName)
        {
            bool returnValue = default(bool);

            try
            {
                string lsSQL =
                  "SELECT PersonId FROM Person WHERE "

                  + " ShortName = " + clsFunctions.GetQuote(psPersonShortName)
                  + "  AND PersonClsID= " + ClassID + " AND "
                  + " PersonSubClsID = " + (int)SubClassID
                  + ""
                  + (LeafID > 0 ? "AND PersonId <> " + LeafID + " " : "");

                Object loTemp = RALNETEC.DataAccess.clsDataAccessFunctions.GetValue(lsSQL, "DataSource");
                if ((loTemp != null))
                {
                    returnValue = true;
                }
                else
                {
                    returnValue = false;
                }
            }
            catch (Exception exc)
            {
            }

            return returnValue;

        }

        /// <summary>
        /// Re-validates uniqueness while excluding this person's own row, then rewrites the row and
        /// rebuilds role mappings. The checks come first so that a duplicate throws before any
        /// table is changed. RegistrationNo is not checked on this path.
        /// </summary>
        protected void UpdatePerson()
        {
            string[] lsFeildsArray = new string[2];
            string[] lsValuesArray = new string[2];

            // Same OrgId and PostID rule as CreatePerson, with PersonID <> LeafID appended so the
            // row being updated does not count as its own duplicate. For example, LeafID 17 adds
            // AND PersonID <> 17.
            if (PostID > 0)
            {
                lsFeildsArray[0] = "OrgId";
                lsFeildsArray[1] = "PostID";
                lsValuesArray[0] = OrgId.ToString();
                lsValuesArray[1] = PostID.ToString();

                CheckForUnique("Person", lsFeildsArray, lsValuesArray, "PersonID", LeafID.ToString());
            }

            int i = default(int);

            // The login check also excludes this person's own row, so saving an unchanged LoginNm
            // passes.
            if (LoginNm.Trim() != "")
            {
                string[] lsFeilds = new string[1];
                string[] lsValues = new string[1];

                lsFeilds[0] = "LoginNm";
                lsValues[0] = LoginNm;

                CheckForUnique("Person", lsFeilds, lsValues, "PersonID", LeafID.ToString(), "ALPHANUMERIC");
            }

            // Must run before the loop below. When AddRoles is not null it deletes every existing
            // Person_Role_Mapping row for LeafID, and the loop then inserts the new set. An empty
            // array therefore removes all roles, and a null one keeps them.
            UpdatePersonTable();

            if ((AddRoles != null))
            {
                // As in CreatePerson, entries whose string form is empty are skipped and the rest
                // are converted with Convert.ToInt32.
                for (i = 0; i <= checked(AddRoles.Length - 1); i++)
                {
                    if (Convert.ToString(AddRoles.GetValue(i)) != "")
                    {
                        Insert_PersonRoleMapping(Convert.ToInt32(AddRoles.GetValue(i)));
                    }
                }
            }
        }
        /// <summary>
        /// Writes every editable column of the Person row, recounts FilledPosts, refreshes the
        /// OrgPerson__Info mirror and, when AddRoles is set, clears the role mappings so
        /// UpdatePerson can rebuild them. The creation audit columns are not in the SET list, so
        /// they stay as inserted. Errors are re-raised through Err, as in CreatePerson.
        /// </summary>
        private void UpdatePersonTable()
        {
            CoUtility.Security f = new CoUtility.Security();
            try
            {
                // Uses the same zero-to-NULL rule as CreatePerson for the eight id columns, and
                // the same N prefix for Name. For the password: after GetByID loads P1 into both
                // Password and _msStoredPassword, an untouched Password is written back as P1. If
                // a caller sets Password to P2, the values differ and Encrypt(P2) is stored. On an
                // object that was never loaded, _msStoredPassword is null and Password is always
                // encrypted.
                string lsSQL =
                    "UPDATE Person SET PersonClsID = " + ClassID + ", PersonSubClsID = " + SubClassID.GetHashCode()
                    + ", IdCrDt = " + clsFunctions.GetQuote(CreationDate) + ","
                    + " Name = N" + clsFunctions.GetQuote(Name) + " , ShortName = " + clsFunctions.GetQuote(ShortName) + ", "
                    + " FirmName = " + clsFunctions.GetQuote(FirmName) + ", "
                    + " RegistrationNo = " + clsFunctions.GetQuote(RegistrationNo) + ","
                    + " RegistrationDate = " + clsFunctions.GetQuote(RegistrationDate) + ","
                    + " RegistrationYear = " + clsFunctions.GetQuote(RegistrationYear) + ","
                    + " Amount  = " + clsFunctions.GetQuote(Amount) + ", "
                    + " Address = " + clsFunctions.GetQuote(Address) + ","
                    + " City = " + clsFunctions.GetQuote(City) + ","
                    + " State = " + clsFunctions.GetQuote(State) + ","
                    + " Zip = " + clsFunctions.GetQuote(Zip) + ","
                    + " Email = " + clsFunctions.GetQuote(Email) + ","
                    + " Phone = " + clsFunctions.GetQuote(Phone) + ","
                    + " ResPhone = " + clsFunctions.GetQuote(ResPhone) + ","
                    + " Fax= " + clsFunctions.GetQuote(Fax) + ","
                    + " Mobile= " + clsFunctions.GetQuote(Mobile) + ","
                    + " Description = " + clsFunctions.GetQuote(Description) + ","
                    + " DesignID = " + ((double.Parse(DesignationID.ToString()) == 0) ? "NULL" : DesignationID.ToString()) + ","
                    + " DeptID = " + ((double.Parse(DepartmentID.ToString()) == 0) ? "NULL" : DepartmentID.ToString()) + ","
                    + " Category = " + clsFunctions.GetQuote(Category) + ","
                    + " LoginNm = " + clsFunctions.GetQuote(LoginNm) + ","
                    + " Password = " + clsFunctions.GetQuote((_msStoredPassword != null && Password == _msStoredPassword) ? Password : f.Encrypt(Password)) + ","
                    + " OrgID= " + OrgId + "," + " OfficeID = "
                    + (((double.Parse(OfficeID.ToString()) == 0) ? "NULL" : OfficeID.ToString())) + ","
                    + " RoleID = " + ((double.Parse(RoleID.ToString()) == 0) ? "NULL" : RoleID.ToString()) + ","
                    + " ModifiedOn = " + clsFunctions.GetQuote(ModifiedOn) + ","
                    + " ModifiedByClsID = " + ModifiedByClsID + " ,"
                    + " ModifiedByID= " + ModifiedByID + " ,"
                    + " Status= " + Status + " ,"
                    + " Gender= " + Gender.GetHashCode() + " ,"
                    + " MaritalStatus= " + MaritalStatus + " ,"
                    + " FatherName= " + clsFunctions.GetQuote(FatherName) + " ,"
                    + " MotherName= " + clsFunctions.GetQuote(MotherName) + " ,"
                    + " HomeTownDeclarationDate= " + clsFunctions.GetQuote(HomeTownDeclarationDate) + " ,"
                    + " HomeTownLocationId = " + ((double.Parse(HomeTownLocationId.ToString()) == 0) ? "Null" : HomeTownLocationId.ToString())
 
                    + ","
                    + " Mothertongue= " + clsFunctions.GetQuote(Mothertongue) + " ,"
                    + " LanguagesKnown = " + clsFunctions.GetQuote(LanguagesKnown) + ","
                    + " Nationality= " + clsFunctions.GetQuote(Nationality) + " ,"
                    + " ReleigionId= " + ((double.Parse(ReleigionId.ToString()) == 0) ? "NULL" : ReleigionId.ToString()) + " ,"
                    + " PANNumber= " + clsFunctions.GetQuote(PANNumber) + " ,"
                    + " PermanentAddress= " + clsFunctions.GetQuote(PermanentAddress) + " ,"
                    + " PermanentLocationId= " + ((double.Parse(PermanentLocationId.ToString()) == 0) ? "NULL" : PermanentLocationId.ToString()) + " ,"

                    + " PermanentAddressPincode= " + clsFunctions.GetQuote(PermanentAddressPincode) + " ,"
                    + " CurrentAddress= " + clsFunctions.GetQuote(CurrentAddress) + " ,"
                    + " CurrentAddressLocationId= " + ((double.Parse(CurrentAddressLocationId.ToString()) == 0) ? "NULL" : CurrentAddressLocationId.ToString()) + " ,"

                    + " CurrentAddressPinCode= " + clsFunctions.GetQuote(CurrentAddressPinCode) + " ,"
                    + " BloodGroup= " + clsFunctions.GetQuote(BloodGroup) + " ,"
                    + " Height= " + Height + " ,"
                    + " IdentificationMark= " + clsFunctions.GetQuote(IdentificationMark) + ","
                    + " LeaveConcessionFromDate= " + clsFunctions.GetQuote(LeaveConcessionFromDate) + ","
                    + " LeaveConcessionToDate = " + clsFunctions.GetQuote(LeaveConcessionToDate) + ","
                    + " PostID = " + PostID + ","

                    + " NamePrefix = " + Prefix + " , VerificationCode = " + clsFunctions.GetQuote(VerificationCode) + " ,"
                    + " IsMobileVerified = " + IsMobileVerified + " , Initials = " + clsFunctions.GetQuote(Initials) + " ," 
                    + " ValidUpTo = " + clsFunctions.GetQuote(ValidUpTo) + ", "
                    + " IsApplicant = " + IsApplicant + " , IsEmpaneled = " + IsEmpaneled + " ,"
                    + " ImageName = " + clsFunctions.GetQuote(ImageName) + " ,"
                    + " PublicKey = " + clsFunctions.GetQuote(PublicKey) + " ,"
                    + " AadharNo = " + clsFunctions.GetQuote(AadharNo) + " ,"
                    + " FirmID = " + clsFunctions.GetQuote(FirmID.ToString()) + " , Qualification = " + clsFunctions.GetQuote(Qualification) + " ," 
                    + " CouncilRegNum= " + clsFunctions.GetQuote(msCouncilRegNum) + ",RegTempNo= " + clsFunctions.GetQuote(RegTempNo) + " "

                    + " WHERE(PersonId = " + LeafID + ") ; " +

                    "UPDATE Office_SanctionPosts "
                    + " SET FilledPosts = ( "
                    + "SELECT COUNT(PersonID) from PERSON \r\n"
                    + " WHERE Person.OfficeID = Office_SanctionPosts.OfficeID "
                    + " AND  Person.DesignID = Office_SanctionPosts.DesignationID )";

                // Sends the Person update and the FilledPosts recount in one call. The recount
                // therefore reflects any OfficeID or DesignationID change just written.
                RALNETEC.DataAccess.clsDataAccessFunctions.UpdateData(lsSQL, "DataSource");

                // Keeps the OrgPerson__Info row whose ID is LeafID in step with the columns
                // CreatePerson copied there, including the zero-to-NULL RoleID rule.
                lsSQL =
                  "UPDATE OrgPerson__Info SET ClsId = " + ClassID + ", SubClsId = " + SubClassID.GetHashCode()
                   + ", Name = " + clsFunctions.GetQuote(Name) + " , ShortName = " + clsFunctions.GetQuote(ShortName) + ", "
                   + " Email = " + clsFunctions.GetQuote(Email) + ","
                   + " Phone = " + clsFunctions.GetQuote(Phone) + ","
                   + " LoginNm = " + clsFunctions.GetQuote(LoginNm) + ","
                   + " Fax= " + clsFunctions.GetQuote(Fax) + ","
                   + " Mobile= " + clsFunctions.GetQuote(Mobile) + ","
                   + " RoleID = " + (((double.Parse(RoleID.ToString()) == 0) ? "NULL" : RoleID.ToString()))
                   + " WHERE(ID = " + LeafID + ")";

                RALNETEC.DataAccess.clsDataAccessFunctions.UpdateData(lsSQL, "DataSource");

                // Old mappings are removed only when a new role list was supplied. UpdatePerson
                // inserts the replacements after this method returns.
                if ((AddRoles != null))
                {

                    lsSQL = "DELETE FROM Person_Role_Mapping WHERE PersonId = " + LeafID + " ";
                    RALNETEC.DataAccess.clsDataAccessFunctions.DeleteData(lsSQL, "DataSource");
                }
            }
            catch (Exception exc)
            {
                Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(exc);
                Microsoft.VisualBasic.Information.Err().Raise(Microsoft.VisualBasic.Information.Err().Number,
                        Microsoft.VisualBasic.Information.Err().Source,
                    Microsoft.VisualBasic.Information.Err().Description);
            }
        }
        /// <summary>
        /// Deletes the Person row for LeafID, then its role mappings, each as its own statement. A
        /// failure in the second call therefore leaves the Person row already removed.
        /// </summary>
        protected void DeletePerson()
        {
            try
            {
                DeletePersonTable();
                string lsSQL = "DELETE FROM Person_Role_Mapping WHERE PersonId = " + LeafID + " ";
                RALNETEC.DataAccess.clsDataAccessFunctions.DeleteData(lsSQL, "DataSource");
            }
            catch (Exception exc)
            {
                Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(exc);
                Microsoft.VisualBasic.Information.Err().Raise(Microsoft.VisualBasic.Information.Err().Number,
                    Microsoft.VisualBasic.Information.Err().Source,
                    Microsoft.VisualBasic.Information.Err().Description);
            }
        }
        /// <summary>
        /// Removes the Person row keyed by LeafID, so LeafID must already have been set by
        /// CreatePerson, GetByID or GetPersonByLoginID.
        /// </summary>
        private void DeletePersonTable()
        {
            try
            {
                string lsSQL = "DELETE FROM Person WHERE PersonId = " + LeafID + " ";
                RALNETEC.DataAccess.clsDataAccessFunctions.DeleteData(lsSQL, "DataSource");
            }
            catch (Exception ex)
            {
                Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                Microsoft.VisualBasic.Information.Err().Raise(Microsoft.VisualBasic.Information.Err().Number,
                    Microsoft.VisualBasic.Information.Err().Source,
                    Microsoft.VisualBasic.Information.Err().Description);
            }
        }
        /// <summary>
        /// Adds one (LeafID, piRoleId) row to Person_Role_Mapping. Being public, it can be called
        /// on its own to add a single role, but LeafID must already hold the person's id. No
        /// duplicate test is made here.
        /// </summary>
        public void Insert_PersonRoleMapping(int piRoleId)
        {
            string lsSQL;
            try
            {
                lsSQL = "INSERT INTO Person_Role_Mapping " +
                " (PersonId, RoleID) VALUES " +

                " (" + LeafID + " , " + piRoleId + ") ";

                RALNETEC.DataAccess.clsDataAccessFunctions.AddData(lsSQL, "Person_Role_Mapping", "DataSource");

            }
            catch (Exception exc)
            {
                Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(exc);
                Microsoft.VisualBasic.Information.Err().Raise(Microsoft.VisualBasic.Information.Err().Number,
                    Microsoft.VisualBasic.Information.Err().Source,
                    Microsoft.VisualBasic.Information.Err().Description);
            }
        }
        /// <summary>
        /// Returns the id of the Record$LocationMapping row that matches all twelve inputs,
        /// inserting a row when none matches. Each IDName argument is split on a comma by GetSplit:
        /// the "R" part is compared as a quoted name and the "L" part, normalised by GetSplitID, as
        /// an unquoted id. ISD, STD and PIN codes are compared as quoted strings.
        /// </summary>
        public long GetLocationMappingID(string psStateIDName, string psDistrictIDName, string psTalukaIDName,
            string psCityIDName, string psVillageIDName, string psBlockIDName, string psPostOfficeIDName,
            string psPanchayatIDName, string psCountryIDName, string psISDCode, string psSTDCode, string psPinCode)
        {
            long returnValue = default(long);

            try
            {

                string lsSQL =
                 "SELECT ID FROM Record$LocationMapping WHERE "

                 + " StateName = " + clsFunctions.GetQuote(clsFunctions.GetSplit(psStateIDName, "R", ",")) + " AND "
                 + " StateID = " + GetSplitID(psStateIDName) + " AND "

                 + " DistrictName = " + clsFunctions.GetQuote(clsFunctions.GetSplit(psDistrictIDName, "R", ",")) + " AND "
                 + " DistrictID = " + GetSplitID(psDistrictIDName) + " AND "

                 + " TalukaName = " + clsFunctions.GetQuote(clsFunctions.GetSplit(psTalukaIDName, "R", ",")) + " AND "
                 + " TalukaID = " + GetSplitID(psTalukaIDName) + " AND "

                 + " CityName = " + clsFunctions.GetQuote(clsFunctions.GetSplit(psCityIDName, "R", ",")) + " AND "
                 + " CityID = " + GetSplitID(psCityIDName) + " AND "

                + " VillageName = " + clsFunctions.GetQuote(clsFunctions.GetSplit(psVillageIDName, "R", ",")) + " AND "
                 + " VillageID = " + GetSplitID(psVillageIDName) + " AND "

                 + " BlockName = " + clsFunctions.GetQuote(clsFunctions.GetSplit(psBlockIDName, "R", ",")) + " AND "
                 + " BlockID = " + GetSplitID(psBlockIDName) + " AND "

                 + " PostOfficeName = " + clsFunctions.GetQuote(clsFunctions.GetSplit(psPostOfficeIDName, "R", ",")) + " AND "
                 + " PostOfficeID = " + GetSplitID(psPostOfficeIDName) + " AND "

                + " PanchayatName = " + clsFunctions.GetQuote(clsFunctions.GetSplit(psPanchayatIDName, "R", ",")) + " AND "
                 + " PanchayatID = " + GetSplitID(psPanchayatIDName) + " AND "

                 + " CountryName = " + clsFunctions.GetQuote(clsFunctions.GetSplit(psCountryIDName, "R", ",")) + " AND "
                 + " CountryID = " + GetSplitID(psCountryIDName) + " AND "

                 + " ISDCode = " + clsFunctions.GetQuote(psISDCode) + " AND "
                 + " StdCode = " + clsFunctions.GetQuote(psSTDCode) + " AND "
                 + " PinCode = " + clsFunctions.GetQuote(psPinCode) + "";

                // GetValue returns null when no row matched, which selects the insert path.
                // Otherwise the value it returns is parsed with long.Parse as the mapping id.
                Object loTemp = RALNETEC.DataAccess.clsDataAccessFunctions.GetValue(lsSQL, "DataSource");
                if ((loTemp == null))
                {

                    returnValue = InsertLocationMapping(psStateIDName, psDistrictIDName, psTalukaIDName,
                       psCityIDName, psVillageIDName, psBlockIDName, psPostOfficeIDName,
                       psPanchayatIDName, psCountryIDName, psISDCode, psSTDCode, psPinCode);

                }
                else
                {
                    returnValue = long.Parse(loTemp.ToString());
                }
            }
            catch (Exception exc)
            {
                // Rethrows unchanged and keeps the stack trace. A FormatException from GetSplitID
                // surfaces here, raised while the SQL is still being built and before any query
                // runs.
                throw;
            }

            return returnValue;
        }

        /// <summary>
        /// Inserts the same twelve values in a different column order, starting with country, and
        /// returns AddData's result. GetLocationMappingID hands that result back as the mapping id,
        /// and it is reached only after the lookup found no match.
        /// </summary>
        private long InsertLocationMapping(string psStateIDName, string psDistrictIDName, string psTalukaIDName,
        string psCityIDName, string psVillageIDName, string psBlockIDName, string psPostOfficeIDName,
        string psPanchayatIDName, string psCountryIDName, string psISDCode, string psSTDCode, string psPinCode)
        {
            long returnValue = default(long);

            try
            {
                string lsSQL =
                 "INSERT INTO Record$LocationMapping (CountryName,CountryID, "
                 + "StateName,StateID,"
                 + "DistrictName, DistrictID,"
                 + "CityName,CityID,"
                 + "TalukaName,TalukaID,"
                 + "BlockName, BlockID,"
                 + "VillageName,VillageID,"
                 + "PostOfficeName,PostOfficeID, "
                 + "PanchayatName,PanchayatID,ISDCode,STDCode,PinCode) "
                 + " VALUES ("
                 + clsFunctions.GetQuote(clsFunctions.GetSplit(psCountryIDName, "R", ","))
                 + "," + GetSplitID(psCountryIDName) + ", "

                 + clsFunctions.GetQuote(clsFunctions.GetSplit(psStateIDName, "R", ",")) + ", "
                 + GetSplitID(psStateIDName) + " , "

                 + clsFunctions.GetQuote(clsFunctions.GetSplit(psDistrictIDName, "R", ",")) + " , "
                 + GetSplitID(psDistrictIDName) + " , "

                 + clsFunctions.GetQuote(clsFunctions.GetSplit(psCityIDName, "R", ",")) + " , "
                 + GetSplitID(psCityIDName) + " , "

                 + clsFunctions.GetQuote(clsFunctions.GetSplit(psTalukaIDName, "R", ",")) + " , "
                 + GetSplitID(psTalukaIDName) + " , "

                 + clsFunctions.GetQuote(clsFunctions.GetSplit(psBlockIDName, "R", ",")) + " , "
                 + GetSplitID(psBlockIDName) + ", "

                 + clsFunctions.GetQuote(clsFunctions.GetSplit(psVillageIDName, "R", ",")) + " , "
                 + GetSplitID(psVillageIDName) + ", "

                 + clsFunctions.GetQuote(clsFunctions.GetSplit(psPostOfficeIDName, "R", ",")) + " , "
                 + GetSplitID(psPostOfficeIDName) + ", "

                 + clsFunctions.GetQuote(clsFunctions.GetSplit(psPanchayatIDName, "R", ",")) + " ,"
                 + GetSplitID(psPanchayatIDName) + " ,"

                 + clsFunctions.GetQuote(psISDCode) + ", "
                 + clsFunctions.GetQuote(psSTDCode) + ", "
                 + clsFunctions.GetQuote(psPinCode) + ")";

                returnValue = RALNETEC.DataAccess.clsDataAccessFunctions.AddData(lsSQL,
                    "Record$LocationMapping", "DataSource");

            }
            catch (Exception exc)
            {
                throw;
            }

            return returnValue;

        }

        /// <summary>
        /// Takes GetSplit's "L" part and round-trips it through Convert.ToInt64 with the invariant
        /// culture, so the SQL always receives a plain integer: " 007" becomes "7" and "-5" stays
        /// "-5". A non-numeric part throws FormatException, and a value outside the long range
        /// throws OverflowException.
        /// </summary>
        private static string GetSplitID(string psIDName)
        {
            return Convert.ToInt64(clsFunctions.GetSplit(psIDName, "L", ","),
                System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Builds a SELECT of the given columns from psTableName, filtered on column=value pairs,
        /// and throws an Exception whose message is 'Unique Key col1,col2' if any row comes back.
        /// psColumnNames and psValues are paired by index. When psDataTypes is non-empty, it is a
        /// comma list paired the same way, and it needs at least as many entries as there are
        /// columns, or strTypes[i] throws IndexOutOfRangeException.
        /// </summary>
        private void CheckForUnique(string psTableName, string[] psColumnNames, string[] psValues,
           string psExtrctRowForColumn = "", string psExtrctRowForValue = "", string psDataTypes = "")
        {

            int i;
            // Builder collects only the column names for the error message, sb holds the SELECT
            // list and then the whole query, and sbFeilds holds the WHERE clause.
            System.Text.StringBuilder Builder = new System.Text.StringBuilder();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Text.StringBuilder sbFeilds = new System.Text.StringBuilder();
            Builder = new StringBuilder();

            // Splitting an empty string yields one empty entry, which is why the loop tests
            // psDataTypes.Length rather than the length of strTypes.
            var strTypes = psDataTypes.Split(',');


            System.Data.DataTable dtbTable;
            sb.Append(" SELECT ");
            sbFeilds.Append(" WHERE ");
            {
                // UBound of a one-dimensional array is Length - 1, so every column is visited
                // once.
                for (i = 0; i <= Microsoft.VisualBasic.Information.UBound(psColumnNames, 1); i++)
                {
                    Builder.Append(psColumnNames[i]).Append(",");
                    sb.Append(psColumnNames[i]).Append(",");

                    if (psDataTypes.Length > 0)
                    {
                        string strType = strTypes[i];

                        // ALPHANUMERIC and DATETIME values are quoted with GetQuote, and NUMERIC
                        // ones are appended raw. Any other type name adds no condition for that
                        // column.
                        if (strType == "ALPHANUMERIC" || strType == "DATETIME")
                            sbFeilds.Append(psColumnNames[i]).Append("=").Append(clsFunctions.GetQuote(psValues[i])).Append(" AND ");
                        else if (strType == "NUMERIC")
                            sbFeilds.Append(psColumnNames[i]).Append("=").Append(psValues[i]).Append(" AND ");
                    }
                    else
                    {
                        // With no type list, every value is appended raw, which is how
                        // CreatePerson and UpdatePerson pass OrgId and PostID.
                        sbFeilds.Append(psColumnNames[i]).Append("=").Append(psValues[i]).Append(" AND ");
                    }

                }
                // Trims the trailing commas and the final "AND ". For columns OrgId and PostID,
                // values 3 and 45 and no types, sb becomes " SELECT OrgId,PostID" and sbFeilds
                // becomes " WHERE OrgId=3 AND PostID=45 ". The query is then " SELECT OrgId,PostID
                // FROM Person WHERE OrgId=3 AND PostID=45 ".
                Builder.Remove((Builder.Length - 1), 1);
                sb.Remove((sb.Length - 1), 1);
                sbFeilds.Remove((sbFeilds.Length - 4), 4);

                sb.Append(" FROM ").Append(psTableName).Append(sbFeilds.ToString());
                sbFeilds = null;

                // The exclusion value is appended unquoted, so with PersonID and 17 the query ends
                // in AND PersonID <> 17 and the row being updated is not counted.
                if (psExtrctRowForColumn.Trim().Length > 0)
                    sb.Append(" AND ").Append(psExtrctRowForColumn).Append(" <> ").Append(psExtrctRowForValue);

                // Only the first table of the returned DataSet is inspected.
                dtbTable = RALNETEC.DataAccess.clsDataAccessFunctions.GetData(sb.ToString(), "", null, "DataSource").Tables[0];

                sb = null;
                // Any returned row counts as a clash. The message lists the checked columns but
                // not their values.
                if (dtbTable.Rows.Count > 0)
                    throw new Exception("'Unique Key " + Builder.ToString() + "'");
            }
        }

        /// <summary>
        /// Loads the Person row whose PersonId is plID into this object through Init_Person. Being
        /// virtual, it may be overridden by a subclass. If no row exists, Rows[0] throws
        /// IndexOutOfRangeException, which is rethrown to the caller with the properties unchanged.
        /// </summary>
        public virtual void GetByID(long plID)
        {
            System.Data.DataTable dtbTemp;

            System.Text.StringBuilder sbQuery = new System.Text.StringBuilder();
            sbQuery.Append("SELECT PersonClsID, PersonSubClsID,PersonId,IdCrDt,Name,ShortName,FirmName,Address, ")
                .Append("City,State,Zip,Email,Phone,ResPhone,Fax,Mobile,Description,DeptID,DesignID, ")
                .Append("Category,LoginNm,Password,OrgId,OfficeID,RegistrationNo,RegistrationDate, ")
                .Append("RegistrationYear,CreatedOfficeID,Amount,RoleID,CreatedByClsID,CreatedByID, ")
                .Append("ModifiedByClsID, ModifiedByID,CreatedOn,ModifiedOn,Status,Gender,")
                .Append("MaritalStatus, FatherName, MotherName,HomeTownDeclarationDate,")
                .Append("HomeTownLocationId,Mothertongue,LanguagesKnown,Nationality,ReleigionId,")
                .Append("PANNumber,PermanentAddress,PermanentLocationId,PermanentAddressPincode,")
                .Append("CurrentAddress, CurrentAddressLocationId, CurrentAddressPinCode,BloodGroup, ")
                .Append("Height, IdentificationMark, LeaveConcessionFromDate, LeaveConcessionToDate,PostID,NamePrefix,")
                .Append(" Qualification, VerificationCode, IsMobileVerified, Initials,ValidUpTo, IsApplicant , IsEmpaneled ,")
                .Append(" ImageName , PublicKey, AadharNo,FirmID,RegTempNo,CouncilRegNum ")

            .Append(" FROM Person WHERE PersonId = ").Append(plID);



            try
            {
                dtbTemp = RALNETEC.DataAccess.clsDataAccessFunctions.GetData(sbQuery.ToString(), "", null, "DataSource").Tables[0];


                // Only the first row is used, since PersonId is expected to select a single row.
                Init_Person(dtbTemp.Rows[0]);

                dtbTemp.Dispose();

                dtbTemp = null;
            }
            catch (Exception exc)
            {
                throw;
            }
        }
        /// <summary>
        /// Copies one Person row into the properties using direct casts, so each column must come
        /// back with exactly the CLR type named in its cast. A NULL in any directly cast column
        /// throws InvalidCastException part way through and leaves the object partly filled.
        /// </summary>
        private void Init_Person(DataRow pyDRow)
        {
            ClassID = (byte)pyDRow["PersonClsID"];
            // Unboxes the stored integer straight into PersonType. A number with no matching
            // member still loads as an unnamed enum value.
            SubClassID = (PersonType)pyDRow["PersonSubClsID"];
            CreatedOfficeID = (int)pyDRow["CreatedOfficeID"];
            CreationDate = (DateTime)pyDRow["IdCrDt"];
            Name = (string)pyDRow["Name"];
            ShortName = (string)pyDRow["ShortName"];
            FirmName = (string)pyDRow["FirmName"];

            RegistrationNo = (string)pyDRow["RegistrationNo"];
            RegistrationDate = (DateTime)pyDRow["RegistrationDate"];
            RegistrationYear = (string)pyDRow["RegistrationYear"];
            Amount = (string)pyDRow["Amount"];
            Address = (string)pyDRow["Address"];
            City = (string)pyDRow["City"];
            State = (string)pyDRow["State"];
            Zip = (string)pyDRow["Zip"];
            Email = (string)pyDRow["Email"];
            Phone = (string)pyDRow["Phone"];
            ResPhone = (string)pyDRow["ResPhone"];
            Fax = (string)pyDRow["Fax"];
            Mobile = (string)pyDRow["Mobile"];
            Description = (string)pyDRow["Description"];
            Category = (string)pyDRow["Category"];
            LoginNm = (string)pyDRow["LoginNm"];
            Password = (string)pyDRow["Password"];
            // Remembers the loaded value so UpdatePersonTable can tell an untouched password from
            // new input.
            _msStoredPassword = Password;
            OrgId = (int)pyDRow["OrgID"];
            CreatedOn = (DateTime)pyDRow["CreatedOn"];
            ModifiedOn = (DateTime)pyDRow["ModifiedOn"];
            CreatedByClsID = (byte)pyDRow["CreatedByClsID"];
            CreatedByID = (int)pyDRow["CreatedByID"];
            ModifiedByClsID = (byte)pyDRow["ModifiedByClsID"];
            ModifiedByID = (int)pyDRow["ModifiedByID"];
            Status = (byte)pyDRow["Status"];
            Gender = (bool)pyDRow["Gender"];
            MaritalStatus = (byte)pyDRow["MaritalStatus"];
            FatherName = (string)pyDRow["FatherName"];
            MotherName = (string)pyDRow["MotherName"];
            HomeTownDeclarationDate = (DateTime)pyDRow["HomeTownDeclarationDate"];
            Mothertongue = (string)pyDRow["Mothertongue"];
            LanguagesKnown = (string)pyDRow["LanguagesKnown"];
            Nationality = (string)pyDRow["Nationality"];
            PermanentAddressPincode = (string)pyDRow["PermanentAddressPincode"];
            PANNumber = (string)pyDRow["PANNumber"];
            PermanentAddress = (string)pyDRow["PermanentAddress"];
            CurrentAddress = (string)pyDRow["CurrentAddress"];
            CurrentAddressPinCode = (string)pyDRow["CurrentAddressPinCode"];
            BloodGroup = (string)pyDRow["BloodGroup"];
            Height = (decimal)pyDRow["Height"];
            IdentificationMark = (string)pyDRow["IdentificationMark"];
            LeaveConcessionFromDate = (DateTime)pyDRow["LeaveConcessionFromDate"];
            LeaveConcessionToDate = (DateTime)pyDRow["LeaveConcessionToDate"];
            // PostID must come back as a 64-bit integer for this cast to succeed.
            PostID = (long)pyDRow["PostID"];
            
          // These eight id columns may be NULL, which the save methods write for a zero id. NULL
          // is read back as 0, so a value saved and loaded again comes back unchanged.
          DepartmentID = (int)((pyDRow["DeptID"] != DBNull.Value) ? pyDRow["DeptID"] : 0);
          DesignationID = (int)((pyDRow["DesignID"] != DBNull.Value) ? pyDRow["DesignID"] : 0);
          OfficeID = (int)((pyDRow["OfficeID"] != DBNull.Value) ? pyDRow["OfficeID"] : 0);
          RoleID = (int)((pyDRow["RoleID"] != DBNull.Value) ? pyDRow["RoleID"] : 0);
          HomeTownLocationId = (int)((pyDRow["HomeTownLocationId"] != DBNull.Value) ? pyDRow["HomeTownLocationId"] : 0);
          ReleigionId = (int)((pyDRow["ReleigionId"] != DBNull.Value) ? pyDRow["ReleigionId"]:0);
          PermanentLocationId = (int)((pyDRow["PermanentLocationId"] != DBNull.Value) ? pyDRow["PermanentLocationId"] : 0);
          CurrentAddressLocationId = (int)((pyDRow["CurrentAddressLocationId"] != DBNull.Value) ? pyDRow["CurrentAddressLocationId"] : 0);
            // NamePrefix is read with a direct int cast, unlike the nullable id columns above, so
            // it must not be NULL.
            Prefix = (int)pyDRow["NamePrefix"];

            // Sets LeafID so later update, delete and role calls on this object target the loaded
            // row.
            LeafID = (int)pyDRow["PersonId"];

            // Columns read with ToString turn a NULL into an empty string instead of throwing.
            Qualification = pyDRow["Qualification"].ToString();
            VerificationCode = pyDRow["VerificationCode"].ToString();
            IsMobileVerified = (short)pyDRow["IsMobileVerified"];
            Initials = pyDRow["Initials"].ToString() ;
            ValidUpTo = (DateTime)pyDRow["ValidUpTo"];
            IsApplicant = (int)pyDRow["IsApplicant"];
            IsEmpaneled = (int)pyDRow["IsEmpaneled"];
            ImageName = pyDRow["ImageName"].ToString();
            PublicKey = pyDRow["PublicKey"].ToString();
            AadharNo = pyDRow["AadharNo"].ToString();
            // FirmID is cast directly, so a NULL there fails the load even though the text columns
            // around it tolerate NULL.
            FirmID = (int)pyDRow["FirmID"];
            RegTempNo = pyDRow["RegTempNo"].ToString();
            CouncilRegNum = pyDRow["CouncilRegNum"].ToString();
        }
        /// <summary>
        /// Looks up a Person row by exact login name and copies its PersonId, RegistrationNo,
        /// Mobile and Email into LeafID and the matching properties. The returned object is always
        /// the default null, so callers read the properties instead. When no row matches nothing
        /// changes, and when several match the first row of the result is used.
        /// </summary>
        public object GetPersonByLoginID(string psLoginId)
        {
            object returnValue = default(object);
            string lsSQL;
            try
            {
                lsSQL = "SELECT PersonId, RegistrationNo, Mobile, Email FROM Person WHERE  LoginNm = " + clsFunctions.GetQuote(psLoginId) + "";
                System.Data.DataSet dtsTemp = RALNETEC.DataAccess.clsDataAccessFunctions.GetData(lsSQL, "", null, "DataSource");

                if (dtsTemp.Tables[0].Rows.Count > 0)
                {
                    RegistrationNo = (string)dtsTemp.Tables[0].Rows[0]["RegistrationNo"];
                    LeafID = (int)dtsTemp.Tables[0].Rows[0]["PersonId"];
                    // Mobile uses ToString, so a NULL becomes empty. RegistrationNo and Email use
                    // direct casts, and a NULL in either throws, which the catch below logs.
                    Mobile = dtsTemp.Tables[0].Rows[0]["Mobile"].ToString();
                    Email = (string)dtsTemp.Tables[0].Rows[0]["Email"];
                }

            }
            catch (Exception exc)
            {
                // Errors are logged with today's date and not rethrown, so the caller gets the
                // same null result as when no row matches.
                clsFunctions.ErrorLog(Microsoft.VisualBasic.DateAndTime.Today, "RALNETEC.HRMS", "Person", "GetPersonByLoginID", exc.Message);
            }
            return returnValue;
        }

        /// <summary>
        /// Sets the Status column of any person by id, independently of this object's LeafID and
        /// Status property, and always returns null. Failures are re-raised through Err, as in
        /// CreatePerson.
        /// </summary>
        public object UpdatePersonStatus(int piPresonId, int piStatus)
        {
            string lsSQL;
            object returnValue = default(object);
            try
            {
                lsSQL = " Update Person Set Status=" + piStatus + " Where PersonId=" + piPresonId;
                RALNETEC.DataAccess.clsDataAccessFunctions.UpdateData(lsSQL, "DataSource");
            }
            catch (Exception exc)
            {
                Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(exc);
                Microsoft.VisualBasic.Information.Err().Raise(Microsoft.VisualBasic.Information.Err().Number,
                    Microsoft.VisualBasic.Information.Err().Source,
                    Microsoft.VisualBasic.Information.Err().Description);
            }
            return returnValue;
        }

        #region  Mapping Routines

        /// <summary>
        /// These numbers are what PersonSubClsID stores. Changing one would make existing rows load
        /// as a different member or as an unnamed value.
        /// </summary>
        public enum PersonType
        {
            Employee = 2,
            Consumer = 3,
            Contractor = 4,
            Advocate = 5,
            Architect = 6,
            LicenseEngineer = 7,
            StructuralEngineer = 8,
            Supplier = 9,
            Supervisor1 = 10,
            Supervisor2 = 11,
            Consultant = 12,
            Operator_ = 19
        }

        #endregion
    }
}
