/*
 * Holds one row of the Object_Images table and reads and writes such rows for a person. LeafId
 * carries the person's id and ImageType chooses among that person's images. Create, update and
 * delete each run one statement inside a ModVariables transaction. On failure they roll back, log
 * the error and record an error code in VErr instead of throwing. The two GetPictureDetailsById
 * overloads query by image id or by person and fill a new instance from the first row through
 * Initialise_PictureDetails. GetPersonPictureDetails returns a whole DataTable after checking
 * every filter string with IsIdList and IsColumnList.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Data.SqlClient;
using Microsoft.VisualBasic;
using RALNETEC.DataAccess;
namespace HRMS
{
	public class Person_PictureDetails: IDisposable
	{
		
		private byte _mbtClsId;
		private byte _mbtSubClsId;
		private int _miTypeId;
		private int _miSubTypeId;
		private int _miLeafId;
		private int _miObjectImageId;
		private byte _mbtImageType;
		private byte[] _migPicture;
		private int _miOrgId;
		private string _msImagePath;
		/// <summary>
		/// Assigned only inside the catch blocks of the create, update and delete methods, each
		/// time to a new VError. A successful call leaves it as it was, so after a success it still
		/// holds any earlier error.
		/// </summary>
		public VError VErr;

		public Person_PictureDetails()
		{
		}

        public byte ClsId
		{
			get
			{
				return _mbtClsId;
			}
			set
			{
				_mbtClsId = value;
			}
		}

		public byte SubClsId
		{
			get
			{
				return _mbtSubClsId;
			}
			set
			{
				_mbtSubClsId = value;
			}
		}

		public int TypeId
		{
			get
			{
				return _miTypeId;
			}
			set
			{
				_miTypeId = value;
			}
		}

        public int SubTypeId
		{
			get
			{
				return _miSubTypeId;
			}
			set
			{
                _miSubTypeId = value;
			}
		}

		public int LeafId
		{
			get
			{
				return _miLeafId;
			}
			set
			{
                _miLeafId = value;
			}
		}

		public byte ImageType
		{
			get
			{
				return _mbtImageType;
			}
			set
			{
				_mbtImageType = value;
			}
		}

		public byte[] Picture
		{
			get
			{
				return _migPicture;
			}
			set
			{
				_migPicture = value;
			}
		}

		public int OrgId
		{
			get
			{
				return _miOrgId;
			}
			set
			{
				_miOrgId = value;
			}
		}

		public int ObjectImageId
		{
			get
			{
				return _miObjectImageId;
			}
			set
			{
				_miObjectImageId = value;
			}
		}

		public string ImagePath
		{
			get
			{
				return _msImagePath;
			}
			set
			{
				_msImagePath = value;
			}
		}

       



        //CREATING PERSONPICTURE DETAILS
		public void CreatePersonPictureDetails()
		{
			// Inserts the current property values; Picture and ObjectImageId are not part of the
			// insert. The key that AddData returns is discarded, so ObjectImageId keeps whatever
			// value it had before.
			bool loopTrans = false;
			long lErrNo;
		string lsMessage;
		
			try
			{
                loopTrans = ModVariables.BeginTransaction();
				
                string lsSQL = "INSERT INTO Object_Images(ClsId, SubClsId, TypeId,SubTypeId,LeafId, ImageType,ImagePath,OrgId) " + "VALUES (" + ClsId + ", " + SubClsId + ", " + TypeId + ",  " + SubTypeId + "," + LeafId + "," + ImageType + "," + clsFunctions.GetQuote(ImagePath) + "," +	OrgId + " )";
                clsDataAccessFunctions.AddData(lsSQL, "Object_Images");
                ModVariables.CommitTransaction(ref loopTrans);

            }
            catch (Exception ex)
            {
                clsFunctions.ErrorLog(System.DateTime.Today, "Person Picture Details", "Person Picture Details", "Create Person Picture Details", ex.Message);
                ModVariables.RollBackTransaction(ref loopTrans);
                VErr = new VError();
                string lsErrorDesc = ex.Message;
                // The exception message is compared whole and exactly. Only a Message equal to
                // "FK_Object_Images_Organisation" gives ERROR_NO_SUCH_ORGANISATION. Any other
                // text, including a longer message that merely contains that name, falls to
                // ERROR_UNKNOWN.
                switch (lsErrorDesc)
                {
                    case "FK_Object_Images_Organisation":
                        lErrNo = ModVariables.ERROR_NO_SUCH_ORGANISATION;
                        lsMessage = ModVariables.GetErrorMessage(lErrNo);
                        break;
                    default:
                        lErrNo = ModVariables.ERROR_UNKNOWN;
                        lsMessage = ModVariables.GetErrorMessage(lErrNo);
                        break;
                }
                VErr.SetErrorMsg(lErrNo, lsMessage);
            }
			
		}
		
        //To Update Person Picture Details

        public void UpdatePersonPicturedetails()
        {
            // Rewrites every row matching both LeafId and ImageType, so those two properties act
            // as the key and cannot themselves be changed here. Picture is not written. Any
            // failure is reported as ERROR_UNKNOWN.
            bool loopTrans = false;
            try
            {
                loopTrans = ModVariables.BeginTransaction();
                string lsSQL = "UPDATE Object_Images SET ClsId =" + ClsId + ", SubClsId = " + SubClsId
                                + ", TypeId=" + TypeId + " , SubTypeId = " + SubTypeId
                                + ", ImagePath = " + clsFunctions.GetQuote(ImagePath)
                                + ", OrgId= " + OrgId 
                                + " WHERE LeafId = " + LeafId + " and  ImageType = " + ImageType + " ";
                clsDataAccessFunctions.UpdateData(lsSQL);
                ModVariables.CommitTransaction(ref loopTrans);
            }
            catch (Exception ex)
            {
                clsFunctions.ErrorLog(System.DateTime.Today, "Person Picture Details", "Person Picture Details", "Create Person Picture Details", ex.Message);
                ModVariables.RollBackTransaction(ref loopTrans);
                VErr = new VError();
                string lsErrorDesc = ex.Message;
                long lErrNo = ModVariables.ERROR_UNKNOWN;
                string lsMessage = ModVariables.GetErrorMessage(lErrNo);
                VErr.SetErrorMsg(lErrNo, lsMessage);
            }
            
        }
        //To Delete Person PictureDetails
        public void DeletePersonPictureDetails()
        {
            // Removes every image row with this LeafId, whatever its ImageType, so all of a
            // person's images are deleted at once.
            bool loopTrans = false;
            long lErrNo;
            string lsMessage;
            try
            {
                loopTrans = ModVariables.BeginTransaction();
                string lsSQL = "DELETE FROM Object_Images WHERE LeafId = " + LeafId + " ";
                clsDataAccessFunctions.DeleteData(lsSQL);
                ModVariables.CommitTransaction(ref loopTrans);
            }
            catch (Exception ex)
            {
                clsFunctions.ErrorLog(System.DateTime.Today, "Picture Details", "Picture Details", "Create Picture Details", ex.Message);
                ModVariables.RollBackTransaction(ref loopTrans);
                VErr = new VError();
                string lsErrorDesc = ex.Message;
                lErrNo = ModVariables.ERROR_UNKNOWN;
                lsMessage = ModVariables.GetErrorMessage(lErrNo);
                VErr.SetErrorMsg(lErrNo, lsMessage);
            }
        }
       
        //To  Get Pictures Details By ID
        public object GetPictureDetailsById(long plObjectImageId)
        {
            // Looks up one image by ObjectImageId. The overloads differ only by long versus int,
            // so a call with an int argument binds to the person overload below; pass a long, such
            // as 7L, to reach this one. Returns null when no row matches or when anything throws.
            DataTable dtPictureDetails = new DataTable();
            Person_PictureDetails objPictureDetails = default(Person_PictureDetails);
            object functionReturnValue = null;
            try
            {
                string lsSQL = "SELECT ClsId, SubClsId, TypeId,SubTypeId, LeafId,ObjectImageId,ImageType,Picture, OrgId,ImagePath FROM Object_Images WHERE ObjectImageId = " + plObjectImageId + "";  
                 dtPictureDetails = clsDataAccessFunctions.GetData(lsSQL).Tables[0];
                if (dtPictureDetails.Rows.Count != 0)
                {
                    objPictureDetails = new Person_PictureDetails();
                    Initialise_PictureDetails(ref objPictureDetails, dtPictureDetails);
                }
                functionReturnValue = objPictureDetails;
            }
            catch (Exception ex)
            {
            }
            
            return functionReturnValue;
        }
         //To  Get Picture Details by Person ID
        public object GetPictureDetailsById(int piPersonId,  byte pbtImageType =0)
        {
            DataTable dtPictureDetails = new DataTable();
            Person_PictureDetails objPictureDetails = default(Person_PictureDetails);
            object functionReturnValue = null;
            try
            {
                // With pbtImageType 0 the query asks for types 1, 2 and 3 in ascending order. Only
                // the first row is copied, so the lowest type present wins: a person with rows of
                // types 2 and 3 gets the type 2 image. Any other value selects that type alone.
                string lsSQL = "SELECT ClsId, SubClsId, TypeId,SubTypeId, LeafId,ObjectImageId,ImageType,Picture, OrgId,ImagePath FROM Object_Images WHERE LeafId = " + piPersonId + "";
                if (pbtImageType == 0)
                    lsSQL = lsSQL + " AND  ImageType IN (1,2,3) ORDER BY ImageType ";
                else
                {
                    lsSQL = lsSQL + " AND  ImageType = " + pbtImageType + "";    
                }
                dtPictureDetails = clsDataAccessFunctions.GetData(lsSQL).Tables[0];
                if (dtPictureDetails.Rows.Count != 0)
                {
                    objPictureDetails = new Person_PictureDetails();
                    Initialise_PictureDetails(ref objPictureDetails, dtPictureDetails);
                }
                functionReturnValue = objPictureDetails;
            }
            catch (Exception ex)
            {
            }
            
            return functionReturnValue;
        }

        //To Initialise Picture details
		private void Initialise_PictureDetails(ref Person_PictureDetails pyPictureDetails, DataTable pdtPictureDetails)
		{
			
			// Copies only Rows[0] into the given instance, changing it through its reference. A
			// DBNull Picture becomes null, but a DBNull in any other column throws. That exception
			// is swallowed, and the properties set before that column keep their new values.
			try
			{
                Person_PictureDetails withBlock = pyPictureDetails;
                withBlock.ClsId = Convert.ToByte(pdtPictureDetails.Rows[0]["ClsId"]);
                withBlock.SubClsId = Convert.ToByte(pdtPictureDetails.Rows[0]["SubClsId"]);
                withBlock.TypeId = Convert.ToInt32(pdtPictureDetails.Rows[0]["TypeId"]);
                withBlock.SubTypeId = Convert.ToInt32(pdtPictureDetails.Rows[0]["SubTypeId"]);
                withBlock.LeafId = Convert.ToInt32(pdtPictureDetails.Rows[0]["LeafId"]);
                withBlock.ObjectImageId = Convert.ToInt32(pdtPictureDetails.Rows[0]["ObjectImageId"]);
                withBlock.ImageType = Convert.ToByte(pdtPictureDetails.Rows[0]["ImageType"]);
                // Interaction.IIf evaluates both branches before choosing, which costs nothing
                // here because reading the cell has no side effect. The chosen object is then cast
                // back to byte[].
                withBlock.Picture = (byte[]) (Interaction.IIf(Information.IsDBNull(pdtPictureDetails.Rows[0]["Picture"]), null, pdtPictureDetails.Rows[0]["Picture"]));
                withBlock.OrgId = Convert.ToInt32(pdtPictureDetails.Rows[0]["OrgId"]);
                withBlock.ImagePath = (string) pdtPictureDetails.Rows[0]["ImagePath"];

            }
            catch (Exception ex)
            {
            }
            

        }
        
        //To Get Employee Picture Details
         public DataTable GetPersonPictureDetails(long plOrgID, string psClsId = "" ,string psSubClsId = "", string psTypeId = "", string psSubTypeId = "", string psLeafId =  "", string psObjectImageId ="", string psImageType = "", string psSortOn = "LeafId", bool pbSortOrder = true)
		{
			// Returns null, not an empty table, when a filter fails validation or the query
			// throws. Example: plOrgID 3, psImageType "1,2" and pbSortOrder false build
			// WHERE(OrgID = 3) AND ImageType IN (1,2) Order by LeafId DESC. ObjectImageId can be
			// filtered on but is not among the selected columns.
			DataTable  dtPersonDetails = default(DataTable);
			try
			{
                // Every filter is checked before any SQL is built, and an empty string passes and
                // means no filter. psSortOn must be one or more bare column names, so sort
                // direction can only come from pbSortOrder. For example, "LeafId, ImageType"
                // passes but "LeafId DESC" is rejected.
                if (!IsIdList(psClsId) || !IsIdList(psSubClsId) || !IsIdList(psTypeId) || !IsIdList(psSubTypeId)
                    || !IsIdList(psLeafId) || !IsIdList(psObjectImageId) || !IsIdList(psImageType) || !IsColumnList(psSortOn))
                    return dtPersonDetails;

                string lsSQL = "SELECT ClsId, SubClsId, TypeId,SubTypeId, LeafId,ImageType,Picture, OrgId,ImagePath FROM Object_Images " + "WHERE(OrgID = " + plOrgID + ")";
                if (!string.IsNullOrEmpty(psClsId))
                    lsSQL = lsSQL + " AND  ClsId IN (" + psClsId + ")";
                if (!string.IsNullOrEmpty(psSubClsId))
                    lsSQL = lsSQL + " AND  SubClsId IN (" + psSubClsId + ")";
                if (!string.IsNullOrEmpty(psTypeId))
                    lsSQL = lsSQL + " AND  TypeId IN (" + psTypeId + ")";
                if (!string.IsNullOrEmpty(psSubTypeId))
                    lsSQL = lsSQL + " AND  SubTypeId IN (" + psSubTypeId + ")";
                if (!string.IsNullOrEmpty(psLeafId))
                    lsSQL = lsSQL + " AND  LeafId IN (" + psLeafId + ")";
                if (!string.IsNullOrEmpty(psObjectImageId))
                    lsSQL = lsSQL + " AND  ObjectImageId IN (" + psObjectImageId + ")";
                if (!string.IsNullOrEmpty(psImageType))
                    lsSQL = lsSQL + " AND  ImageType IN (" + psImageType + ")";
                    
                lsSQL = lsSQL +  " Order by " + psSortOn + "  "; ;
                // The direction word is appended after the last sort column only. With "LeafId,
                // ImageType" and false, only ImageType sorts descending while LeafId stays
                // ascending.
                lsSQL = Convert.ToString(lsSQL + Interaction.IIf(pbSortOrder, "Asc", "DESC"));
                dtPersonDetails = clsDataAccessFunctions.GetData(lsSQL).Tables[0];
            }
			catch (Exception ex)
			{
			}
			
			return dtPersonDetails;
		}

        //Checks that a filter holds only a comma separated list of numbers
        private static bool IsIdList(string psValue)
        {
            // Null or empty counts as valid because callers use it to mean no filter. The pattern
            // accepts integers, each with an optional minus sign, separated by commas with
            // optional spaces. "1, -2 ,3" matches, while "1,,2", "1;2" and "1.5" do not.
            if (string.IsNullOrEmpty(psValue))
                return true;
            return Regex.IsMatch(psValue, @"^\s*-?\d+(\s*,\s*-?\d+)*\s*$");
        }

        //Checks that a sort expression holds only column names
        private static bool IsColumnList(string psValue)
        {
            // Unlike IsIdList, null is rejected here. An empty string also fails the pattern, so
            // an empty sort expression makes GetPersonPictureDetails return null. Each name must
            // start with a letter or underscore.
            if (psValue == null)
                return false;
            return Regex.IsMatch(psValue, @"^\s*[A-Za-z_][A-Za-z0-9_]*(\s*,\s*[A-Za-z_][A-Za-z0-9_]*)*\s*$");
        }

        #region  IDisposable Members

        public void Dispose() 
        {
            // Only suppresses finalization. The class holds no unmanaged resources and releases
            // nothing, so wrapping it in a using block has no other effect.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
