/*
 * Business logic for goods-received header records in table GRNHDTM. It checks screen rights,
 * fills defaults, validates codes against master tables, searches and pages through records, and
 * adds, updates, deletes and posts them. Callers pass a UID08022AE entity in and get the same kind
 * of object back, with most problems collected in its Exceptions list; missing or already posted
 * records and over-receipt are thrown as LogisticException instead. Initialize copies ZZLiveBlock,
 * Trans and ZZLOGON_ID into the helper objects and has to run before the other methods, because
 * every lookup goes through those helpers and Trans. The single _DataPermission instance is shared
 * by all lookups, so each lookup sets its TABLE_NAME right before adding the access condition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Ixlelin;
using Ixlelin.Entity;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Transaction;
using Ixlelin.Framework.Util;
using Dot.StreamObject;

using Ixlelin.UserDefine;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// UID08022A : Business Logic
    /// </summary>
    public class UID08022AM : BLogic
    {
        // ADD ZZTrace IN ZFILENAME
        private const string ZFILE_NAME = "UID08022AM";

        // IXLELIN_EDITION : ASP or other
        private const string IXLELIN_EDITION = "MIN";

        // RETRIEVE PARAMETER
        private Dot.StreamObject.CriteriaRetrieve objRetrieveEntity;

        // RETRIEVE ENTITY RETURN
        private List<Dot.StreamObject.EntityObject> objEntityContainer;

        // RETRIEVE CONDITION
        private Dot.StreamObject.Condition objCondition;

        // ACCESS DATA WITH ZZDEFAULT , ZZTABLEFIELD IN Table
        ZZDefault objDefault = new ZZDefault();

        // ACCESS RIGHT
        ZZDataPermission _DataPermission = new ZZDataPermission();
        /// <summary>
        /// Checks screen-level rights. Search and Retrieves ask it for ACCESS, AddNew for ADDNEW,
        /// Update and UserDefine for UPDATE, and Delete for DELETE on UID08022A before they touch
        /// data; Verify and Default never consult it. It receives its ZZLiveBlock and Trans only in
        /// Initialize.
        /// </summary>
        ZZDocsPermission _DocsPermission = new ZZDocsPermission();

        // RETRIEVE USING ZZSETTING
        ZZSetting _Setting = new ZZSetting();

        // CONVERT DATETIME FORMAT BY ZZSETTING (DATE_FORMAT, TIME_FORMAT)
        // CONVERT NUMERIC FORMAT BY ZZSETTING (DECIMAL_COLUMN, DECIMAL_COUNTS, DECIMAL_SEPERATOR)
        // BIT TO CHECKED , STR 10 TO YYY_MM_DD , 
        XConvert _Convert = new XConvert();

        // CONSTRUCTOR 
        public UID08022AM()
        {
            // UID_LABEL_CODE IS SAVED IN ZZTERMINAL MANY LANGUAGE , UID_CODE IS RUN BLOGIC
            objDefault.UID_CODE = "UID08022A";
        }

        /// <summary>
        /// Copies the live block, transaction and logon id, which are not declared in this class
        /// and so come from the BLogic base, into each helper. The helpers get these values nowhere
        /// else, so this has to run after those members are set and before any other method.
        /// objDefault, _Convert and _DataPermission take the live block, while _Setting only gets
        /// the logon id and Trans.
        /// </summary>
        public void Initialize()
        {
            // FROM LIVEBLOCK
            objDefault.ZZLiveBlock = ZZLiveBlock;
            objDefault.Trans = Trans;
            objDefault.ZZLOGON_ID = ZZLOGON_ID;

            _Convert.ZZLiveBlock = ZZLiveBlock;
            _Convert.Trans = Trans;

            _DataPermission.ZZLiveBlock = ZZLiveBlock;
            _DataPermission.Trans = Trans;
            // GRNHDTM is the first table the data permission works with, and DataAccessRight is
            // run for it here. The master lookups further down overwrite TABLE_NAME with their own
            // tables, which is why AddNew sets GRNHDTM again before calling DataAccessRight a
            // second time.
            _DataPermission.TABLE_NAME = "GRNHDTM";
            _DataPermission.ZZLOGON_ID = ZZLOGON_ID;
            _DataPermission.DataAccessRight();

            _DocsPermission.ZZLiveBlock = ZZLiveBlock;
            _DocsPermission.Trans = Trans;

            _Setting.ZZLOGON_ID = ZZLOGON_ID;
            _Setting.Trans = Trans;

        }


        /// <summary>
        /// CHANGE CODE TO ENTITY FROM CODE
        /// CONFERM WHETHER EXIST ENTITY FROM ANOTHER FILE MODULE 
        /// </summary>
        public UID08022AE Verify(UID08022AE _Entity)
        {
            // Trimming first makes the header lookup at the end compare the key without
            // surrounding blanks. REC_NO must not be null on entry, since Trim would throw.
            _Entity.REC_NO = _Entity.REC_NO.Trim();

            // VERIFY EMPTY COLUMN
            if (Util.IsNullOrEmpty(_Entity.COMP_CODE))
            {
                // The required-field checks only add DataMiss entries and keep going, so one call
                // can report all six missing fields together. WH_CODE has no required check but is
                // still validated against its master table when given.
                _Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataMiss", ""));
            }
            if (Util.IsNullOrEmpty(_Entity.TRANS_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("TRANS_CODE", "DataMiss", ""));
            }
            if (Util.IsNullOrEmpty(_Entity.ODTP_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataMiss", ""));
            }
            if (Util.IsNullOrEmpty(_Entity.TRANS_DATE))
            {
                _Entity.Exceptions.Add(new LogisticException("TRANS_DATE", "DataMiss", ""));
            }

            if (Util.IsNullOrEmpty(_Entity.VEN_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("VEN_CODE", "DataMiss", ""));
            }

            if (Util.IsNullOrEmpty(_Entity.REFX_NO))
            {
                _Entity.Exceptions.Add(new LogisticException("REFX_NO", "DataMiss", ""));
            }

            // VERIFY COMP_CODE, LOCATIONED IN ZNCOMPTM
            if (Util.IsNullOrEmpty(_Entity.COMP_CODE) == false)
            {
                // Each master lookup follows the same pattern: fetch at most one row with an
                // equality condition on the code, add the permission condition for that table, and
                // accept the code only when a row comes back and that row is Verified. A missing
                // row and an unverified row both produce DataNotFd with the entered value as
                // detail. Empty codes are skipped here, so a field already reported as DataMiss
                // does not get a second error.
                objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(Ixlelin.Entity.ZNCOMPTMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("COMP_CODE", _Entity.COMP_CODE);
                // TABLE_NAME has to be set before AccessCondition, because the shared permission
                // object otherwise still names the table of the previous lookup.
                _DataPermission.TABLE_NAME = "ZNCOMPTM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataNotFd", _Entity.COMP_CODE));
                }
                else
                {
                    Ixlelin.Entity.ZNCOMPTMEntity objCOMPTMEntity = (Ixlelin.Entity.ZNCOMPTMEntity)objEntityContainer[0];
                    if (objCOMPTMEntity.Verified)
                    {
                        // The entered code is replaced by the value stored in the master row, so
                        // from here on the entity carries the table's form of the code.
                        _Entity.COMP_CODE = objCOMPTMEntity.COMP_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataNotFd", _Entity.COMP_CODE));
                    }
                }
            }

            if (Util.IsNullOrEmpty(_Entity.TRANS_CODE) == false)
            {
                objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(Ixlelin.Entity.TRANCDMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("TRANS_CODE", _Entity.TRANS_CODE);
                _DataPermission.TABLE_NAME = "TRANCDM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("TRANS_CODE", "DataNotFd", _Entity.TRANS_CODE));
                }
                else
                {
                    Ixlelin.Entity.TRANCDMEntity objTRANCDMEntity = (Ixlelin.Entity.TRANCDMEntity)objEntityContainer[0];
                    if (objTRANCDMEntity.Verified)
                    {
                        _Entity.TRANS_CODE = objTRANCDMEntity.TRANS_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("TRANS_CODE", "DataNotFd", _Entity.TRANS_CODE));
                    }
                }
            }

            // Because WH_CODE has no required check above, an empty warehouse passes Verify; a
            // non-empty one still has to exist in WHCDTBM and be Verified.
            if (Util.IsNullOrEmpty(_Entity.WH_CODE) == false)
            {
                objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(Ixlelin.Entity.WHCDTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("WH_CODE", _Entity.WH_CODE);
                _DataPermission.TABLE_NAME = "WHCDTBM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("WH_CODE", "DataNotFd", _Entity.WH_CODE));
                }
                else
                {
                    Ixlelin.Entity.WHCDTBMEntity objWHCDTBMEntity = (Ixlelin.Entity.WHCDTBMEntity)objEntityContainer[0];
                    if (objWHCDTBMEntity.Verified)
                    {
                        _Entity.WH_CODE = objWHCDTBMEntity.WH_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("WH_CODE", "DataNotFd", _Entity.WH_CODE));
                    }
                }
            }

            //ODTP_CODE
            if (Util.IsNullOrEmpty(_Entity.ODTP_CODE) == false)
            {
                objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(Ixlelin.Entity.ZUODTPTMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("ODTP_CODE", _Entity.ODTP_CODE);
                _DataPermission.TABLE_NAME = "ZUODTPTM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataNotFd", _Entity.ODTP_CODE));
                }
                else
                {
                    Ixlelin.Entity.ZUODTPTMEntity objZUODTPTMEntity = (Ixlelin.Entity.ZUODTPTMEntity)objEntityContainer[0];
                    if (objZUODTPTMEntity.Verified)
                    {
                        _Entity.ODTP_CODE = objZUODTPTMEntity.ODTP_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataNotFd", _Entity.ODTP_CODE));
                    }
                }
            }


            //VEN_CODE
            if (Util.IsNullOrEmpty(_Entity.VEN_CODE) == false)
            {
                objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(Ixlelin.Entity.VENRTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("VEN_CODE", _Entity.VEN_CODE);
                _DataPermission.TABLE_NAME = "VENRTBM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("VEN_CODE", "DataNotFd", _Entity.VEN_CODE));
                }
                else
                {
                    Ixlelin.Entity.VENRTBMEntity objVENRTBMEntity = (Ixlelin.Entity.VENRTBMEntity)objEntityContainer[0];
                    if (objVENRTBMEntity.Verified)
                    {
                        _Entity.VEN_CODE = objVENRTBMEntity.VEN_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("VEN_CODE", "DataNotFd", _Entity.VEN_CODE));
                    }
                }
            }


            // For any activity other than ADDNEW the header must already exist and must not be
            // Posted. Unlike the field checks, these two cases throw instead of adding to
            // Exceptions, so the caller's flow stops here. This lookup adds no permission
            // condition.
            if (_Entity.ATVT_CODE != "ADDNEW")
            {
                Dot.StreamObject.CriteriaRetrieve objRetrieveGRNHDTM = new Dot.StreamObject.CriteriaRetrieve(typeof(Ixlelin.Entity.GRNHDTMEntity));
                objCondition = objRetrieveGRNHDTM.NewCondition();
                objCondition.Equals("REC_NO", _Entity.REC_NO);
                Dot.StreamObject.EntityObject objGRNHDTM = Trans.RetrieveEntity(objRetrieveGRNHDTM);
                if (objGRNHDTM != null)
                {
                    Ixlelin.Entity.GRNHDTMEntity m_GRNHDTMEntity = (Ixlelin.Entity.GRNHDTMEntity)objGRNHDTM;
                    // The comparison is exact, so only the status text Posted blocks the record;
                    // Draft or any other value passes.
                    if (m_GRNHDTMEntity.ODTP_STATUS == "Posted")
                    {
                        throw new LogisticException("REC_NO", "Posted", _Entity.REC_NO);
                    }
                }
                else
                {
                    throw new LogisticException("REC_NO", "DataNotFd", _Entity.REC_NO);
                }
            }

            // RETURN ENTITY
            return _Entity;
        }

        /// <summary>
        /// CHANGE CODE TO ENTITY FROM CODE
        /// CONFERM WHETHER EXIST ENTITY FROM ANOTHER FILE MODULE 
        /// </summary>
        public List<UID08022AE> Verify(List<UID08022AE> _Entitys)
        {
            // Verifies each entity in input order and collects the returned objects into a new
            // list. Since Verify hands back the entity it was given, the list holds the same
            // instances. A throw from any entity ends the loop and no list is returned, and an
            // empty input gives an empty list.
            List<UID08022AE> _VerifiedEntitys = new List<UID08022AE>();

            foreach (UID08022AE _Entity in _Entitys)
            {
                _VerifiedEntitys.Add(Verify(_Entity));
            }

            // RETURN ENTITY LIST
            return _VerifiedEntitys;
        }

        /// <summary>
        /// USING ZZDEFAULT, CHANGE NULL ENTITY TO DEFAULT ENTITY, EVEN NOT NULL ENTITY 
        /// </summary>
        public UID08022AE Default(UID08022AE _Entity)
        {
            // ACCORDING TO ZZLOGON_ID FROM USERMANUAL IN TABLE, RETURN DEFAULT ENTITY
            _Entity.REC_NO = objDefault.getDefault("REC_NO", _Entity.REC_NO);
            // Each field passes its name and its current value to getDefault and takes back
            // whatever it returns. The lookups happen one field at a time, and the current value
            // is handed over for the helper to keep or replace.
            _Entity.COMP_CODE = objDefault.getDefault("COMP_CODE", _Entity.COMP_CODE);
            _Entity.ODTP_STATUS = objDefault.getDefault("ODTP_STATUS", _Entity.ODTP_STATUS);
            _Entity.TRANS_CODE = objDefault.getDefault("TRANS_CODE", _Entity.TRANS_CODE);
            _Entity.TRANS_NAME01 = objDefault.getDefault("TRANS_NAME01", _Entity.TRANS_NAME01);
            _Entity.WH_CODE = objDefault.getDefault("WH_CODE", _Entity.WH_CODE);
            _Entity.WH_NAME01 = objDefault.getDefault("WH_NAME01", _Entity.WH_NAME01);
            _Entity.ODTP_CODE = objDefault.getDefault("ODTP_CODE", _Entity.ODTP_CODE);
            _Entity.TRANS_DATE = objDefault.getDefault("TRANS_DATE", _Entity.TRANS_DATE);
            _Entity.VEN_CODE = objDefault.getDefault("VEN_CODE", _Entity.VEN_CODE);
            _Entity.VEN_NAME01 = objDefault.getDefault("VEN_NAME01", _Entity.VEN_NAME01);
            _Entity.REFX_NO = objDefault.getDefault("REFX_NO", _Entity.REFX_NO);
            _Entity.GRN_ODTP_RMKS = objDefault.getDefault("GRN_ODTP_RMKS", _Entity.GRN_ODTP_RMKS);

            ZZTrace.Debug(ZFILE_NAME, "_Entity.TRANS_CODE=" + _Entity.TRANS_CODE);

            // Once TRANS_CODE is known, a verified TRANCDM row supplies the stored code and
            // overwrites WH_CODE with the warehouse kept on that transaction code, even if a
            // warehouse default was set just above. Example: defaults give TRANS_CODE T1 and
            // WH_CODE W9; if T1's row holds WH_CODE W2, the entity leaves with W2. When there is
            // no match or the row is unverified, both fields keep their defaulted values and no
            // exception is added.
            if (Util.IsNullOrEmpty(_Entity.TRANS_CODE) == false)
            {
                objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(Ixlelin.Entity.TRANCDMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("TRANS_CODE", _Entity.TRANS_CODE);
                _DataPermission.TABLE_NAME = "TRANCDM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "TRANCDM" + objEntityContainer.Count);
                if (objEntityContainer.Count > 0)
                {
                    Ixlelin.Entity.TRANCDMEntity objTRANCDMEntity = (Ixlelin.Entity.TRANCDMEntity)objEntityContainer[0];
                    if (objTRANCDMEntity.Verified)
                    {

                        _Entity.TRANS_CODE = objTRANCDMEntity.TRANS_CODE;
                        _Entity.WH_CODE = objTRANCDMEntity.WH_CODE;

                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }

            // RETURN DEFAULT ENTITY
            return _Entity;
        }

        /// <summary>
        /// USING ZZDEFAULT, CHANGE NULL ENTITY TO DEFAULT ENTITY, EVEN NOT NULL ENTITY 
        /// </summary>
        public List<UID08022AE> Default(List<UID08022AE> _Entitys)
        {
            // ACCORDING TO ZZLOGON_ID FROM USERMANUAL IN TABLE, RETURN DEFAULT ENTITY
            List<UID08022AE> _DefaultEntitys = new List<UID08022AE>();

            // Works like the list form of Verify: each entity is defaulted in order and the same
            // instances are collected into a new list.
            foreach (UID08022AE _Entity in _Entitys)
            {
                _DefaultEntitys.Add(Default(_Entity));
            }

            // RETURN DEFAULT ENTITY LIST
            return _DefaultEntitys;
        }

        /// <summary>
        /// SEARCH WXF 
        /// SEARCH SCREEN IN ZWOINPUT OR PACK SCREEN IN ZUPACKUP 
        /// </summary>
        public UID08022AE Search(XEventArgs objEventArgs, UID08022AE _Entity)
        {
            // Without the ACCESS right the entity comes back with NotAccessRight and an untouched
            // Wxf, so the caller sees no rows instead of a thrown error.
            if (_DocsPermission.AccessRight("UID08022A", ZZLOGON_ID, "ACCESS") == false)
            {
                _Entity.Exceptions.Add(new LogisticException("UID08022A", "NotAccessRight", ""));
                return _Entity;
            }

            // zzSQLCriteria CALL QID SQL, zzSQLCriteria CALL QID ., QUERY ROW + TOP BLOCK
            // PROCESS(QUID_CODE) : REACTIVE Criteria, GET Restrict = Select + 1
            // PROCESS(QUID_CODE) : IDENTITY DATA, DEFINE OTHER QUERY FIELD LIKE IDENITITY
            ZZSQLStatement objQuery = new ZZSQLStatement();
            objQuery.Trans = Trans;
            objQuery.UID_CODE = "UID08022A";
            objQuery.ZZLiveBlock = ZZLiveBlock;
            // The query is limited to one row more than the caller asked for. With Top 20 the SQL
            // may return 21 rows, and all of them are copied into the Wxf below.
            objQuery.Restrict = objEventArgs.Top + 1;
            objQuery.Process("QID08022A");
            ZZQLite UID08022Q = objQuery.oZZQLite;
            // Each of the three pairs from the event data, T1/V1 to T3/V3, is passed to
            // AddXWhereClause with an empty first argument. Make comes after all three so that the
            // generated SQLStatement includes them.
            UID08022Q.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]); //1
            UID08022Q.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]); //2
            UID08022Q.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]); //3
            UID08022Q.Make();

            // ACCORDING TO QID_CODE , CONFIGURATION ATTRIBUTEMAPPING, CHANGE Restrict LIKE ORACLE , SQLITE
            QueryRows objQueryRows = new QueryRows(Trans);
            objQueryRows.CommandText = UID08022Q.SQLStatement;
            // The reader repeats the restrict value, so it also stops at Top + 1 rows.
            objQueryRows.Top = objQuery.Restrict;
            objQueryRows.Open();

            // READ ONE ROW RECORD
            Wxf objWxf = new Wxf();
            // The Wxf columns are declared in AttributeMappings order between XDeclareStart and
            // XDeclareFinal, and rows are added only after XDeclareFinal.
            objWxf.XDeclareStart();
            foreach (AttributeMapping objMapping in UID08022Q.AttributeMappings)
            {
                objWxf.XDeclare(objMapping);
            }
            objWxf.XDeclareFinal();

            // GET COLUMN NAME BY TABLE NAME : OPERATION VIEW
            ZZCOLUMN objColumn = new ZZCOLUMN();
            objColumn.Trans = Trans;
            string PK_DATA;

            // The for header does the per-row bookkeeping. After the body fills a new row, the
            // iterator stores that row's PK_DATA, commits the row with Update and advances the
            // reader; the loop ends at EOF. PK_DATA is reset at the start of each body, so keys
            // never carry over between rows, and an empty result adds no rows.
            for (; !objQueryRows.EOF; objWxf.PK_DATA = PK_DATA, objWxf.Update(), objQueryRows.MoveNext())
            {
                PK_DATA = "";
                objWxf.AddNew();
                int i = 0;
                foreach (AttributeMapping objMapping in UID08022Q.AttributeMappings)
                {
                    // Values are read by position, so the i-th query column has to line up with
                    // the i-th mapping; the counter i is what ties the two together.
                    object obj = objQueryRows[i];
                    objWxf[objMapping.Name] = obj;

                    // getDefault loads the column metadata for the mapping's table and column, and
                    // PK_COLUMN_BIT then tells whether that column belongs to the key.
                    objColumn.getDefault(objMapping.TableName, objMapping.ColumnName);
                    if (objColumn.PK_COLUMN_BIT)
                    {
                        if (PK_DATA != "") PK_DATA += "|";
                        // Each key column adds Base64 of "column=value", and the pieces are joined
                        // by "|". Example: key columns REC_NO with value R1 and COMP_CODE with
                        // value C1 give Base64("REC_NO=R1") + "|" + Base64("COMP_CODE=C1"). A row
                        // with no key columns keeps an empty PK_DATA. Base64 output never contains
                        // "|", so the separator stays unambiguous.
                        PK_DATA += ZZGeneral.Base64Encoder(objMapping.ColumnName + "=" + obj);
                    }
                    i++;
                }
            }
            objQueryRows.Close();

            // IDENTITY OBJECT 
            _Entity.Wxf = objWxf;
            // The result grid goes back on the entity's Wxf; a search changes no other field of
            // the entity.
            return _Entity;
        }

        /// <summary>
        /// RETRIEVE ONE RECORD
        /// RETRIEVE FIRST, PREVIOUS, NEXT, LAST + ONE RECORD  LOOKUP
        /// </summary>
        public UID08022AE Retrieves(XEventArgs objEventArgs, UID08022AE _Entity)
        {
            if (_DocsPermission.AccessRight("UID08022A", ZZLOGON_ID, "ACCESS") == false)
            {
                _Entity.Exceptions.Add(new LogisticException("UID08022A", "NotAccessRight", ""));
                return _Entity;
            }

            // USING EVENT ARGS RETRIEVE
            objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(Ixlelin.Entity.GRNHDTMEntity));
            // Top comes straight from the event, so FIRST, LAST, NEXT and PREV can read up to that
            // many rows, although only the first row is used below.
            objRetrieveEntity.Top = objEventArgs.Top;
            objCondition = objRetrieveEntity.NewCondition();

            bool m_ZZOrderByAsc;
            // The ZZOrderByAsc setting, read with YES passed as the second argument, picks the
            // browse direction used in every case below.
            m_ZZOrderByAsc = _Setting.getBoolean("ZZOrderByAsc", "YES");

            switch (objEventArgs.UDEF_CODE)
            {
                case "FIRST":
                    // FIRST and LAST share one query and differ only in direction. LAST sorts the
                    // opposite way, so its first row is the last record in browse order.
                    objRetrieveEntity.OrderBy("REC_NO", m_ZZOrderByAsc);
                    break;
                case "LAST":
                    objRetrieveEntity.OrderBy("REC_NO", !m_ZZOrderByAsc);
                    break;
                case "NEXT":
                    // NEXT starts from P_DATA when it is set and from the current REC_NO
                    // otherwise, and takes keys strictly beyond that value in browse order.
                    // Example in ascending order with REC_NO R5: the condition REC_NO > R5 sorted
                    // ascending gives R6 as the first row. In descending order the condition
                    // becomes REC_NO < R5 sorted descending, which again gives the neighbour.
                    // P_DATA is compared only with "", so a null P_DATA takes the else branch.
                    if (_Entity.P_DATA == "")
                    {
                        if (m_ZZOrderByAsc)
                        {
                            objCondition.GreaterThan("REC_NO", _Entity.REC_NO);
                        }
                        else
                        {
                            objCondition.LessThan("REC_NO", _Entity.REC_NO);
                        }
                    }
                    else
                    {
                        if (m_ZZOrderByAsc)
                        {
                            objCondition.GreaterThan("REC_NO", _Entity.P_DATA);
                        }
                        else
                        {
                            objCondition.LessThan("REC_NO", _Entity.P_DATA);
                        }
                    }
                    objRetrieveEntity.OrderBy("REC_NO", m_ZZOrderByAsc);
                    break;
                case "PREV":
                    // PREV mirrors NEXT and always uses the current REC_NO. It takes keys on the
                    // other side and sorts in the reverse direction, so the closest earlier record
                    // comes first. Example, ascending with R5: REC_NO < R5 sorted descending
                    // returns R4 before R3.
                    if (m_ZZOrderByAsc)
                    {
                        objCondition.LessThan("REC_NO", _Entity.REC_NO);
                    }
                    else
                    {
                        objCondition.GreaterThan("REC_NO", _Entity.REC_NO);
                    }
                    objRetrieveEntity.OrderBy("REC_NO", !m_ZZOrderByAsc);
                    break;
                case "CANCEL":
                    // CANCEL adds no condition and only the default sort, so its first row is the
                    // first record in browse order.
                    objRetrieveEntity.OrderBy("REC_NO", m_ZZOrderByAsc);
                    break;
                case "LOOKUP":
                    // CALLED BY LOOKUP, CONDITIONAL COLUMN COMPARED WITH EVENTARGS VALUE
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);

                    // LOOKUP_COLUMN_NAME may list several columns separated by ";". A ";" is
                    // appended before splitting, so "A;B" becomes "A;B;" and splits into three
                    // entries, the last one empty; the loop below visits every entry.
                    string LOOKUP_COLUMN_NAME = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
                    string LOOKUP_DATA = objEventArgs.Data["LOOKUP_DATA"];

                    LOOKUP_COLUMN_NAME = LOOKUP_COLUMN_NAME + ";";
                    string[] arrColumnNames = LOOKUP_COLUMN_NAME.Split(';');

                    for (int j = 0; j < arrColumnNames.Length; j++)
                    {
                        string LOOKUP_COLUMN = arrColumnNames[j];

                        // COLUMN NO ARGUMENT , COL NO ARGUMENT
                        if (objEventArgs.Data.Count > 1)
                        {
                            // The branch depends on how many entries the event data holds. With
                            // more than one entry, each column's expression is built on a nested
                            // condition from NewCondition; with only one, it is added directly to
                            // the main condition.
                            Dot.StreamObject.Condition objOrCondition = objCondition.NewCondition();
                            objOrCondition.Expression(LOOKUP_COLUMN, LOOKUP_DATA);
                        }
                        else
                        {
                            objCondition.Expression(LOOKUP_COLUMN, LOOKUP_DATA);
                        }
                    }
                    objRetrieveEntity.OrderBy("REC_NO", m_ZZOrderByAsc);

                    break;
                case "ACTIVETAB":
                    // ACTIVETAB and the default case filter to the current REC_NO when one is
                    // given. An empty key leaves the query unfiltered, so the result starts at the
                    // beginning of the browse order.
                    if (_Entity.REC_NO!="")
                    {
                        objCondition.Equals("REC_NO", _Entity.REC_NO);
                    }

                    objRetrieveEntity.OrderBy("REC_NO", m_ZZOrderByAsc);
                    break;
                default:

                    if (_Entity.REC_NO != "")
                    {
                        objCondition.Equals("REC_NO", _Entity.REC_NO);
                    }

                    objRetrieveEntity.OrderBy("REC_NO", m_ZZOrderByAsc);
                    break;
            }
            // The permission condition is added after the case-specific conditions and before the
            // query runs, using whatever table name the shared permission object holds at this
            // point.
            _DataPermission.AccessCondition(objCondition);
            List<Ixlelin.Entity.GRNHDTMEntity> lstGRNHDTMEntitys = Trans.RetrieveEntitys<Ixlelin.Entity.GRNHDTMEntity>(objRetrieveEntity);
            ZZTrace.Debug(ZFILE_NAME, "...123456...[" + lstGRNHDTMEntitys.Count);
            // Empty results become different outcomes depending on the action. NEXT gives DataEOF,
            // PREV gives DataBOF, and FIRST and LAST give DataBlank, each returning at once.
            // LOOKUP and ACTIVETAB with no row leave the entity unchanged. Any other action with
            // no row falls through and returns the entity, and CANCEL also marks it Verified.
            if (lstGRNHDTMEntitys.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
            {
                _Entity.Exceptions.Add(new LogisticException("REC_NO", "DataEOF", "DataEOF"));
                return _Entity;
            }
            else if (lstGRNHDTMEntitys.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
            {
                _Entity.Exceptions.Add(new LogisticException("REC_NO", "DataBOF", "DataBOF"));
                return _Entity;
            }
            else if (lstGRNHDTMEntitys.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
            {
                _Entity.Exceptions.Add(new LogisticException("REC_NO", "DataBlank", "DataBlank"));
                return _Entity;
            }
            else if (lstGRNHDTMEntitys.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP")
            {
            }
            else if (lstGRNHDTMEntitys.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB")
            {
                return _Entity;
            }
            else if (lstGRNHDTMEntitys.Count == 0)
            {
                if (objEventArgs.UDEF_CODE == "CANCEL") _Entity.DATA_STATUS_CODE = "Verified";
            }
            else
            {
                // Only the first row is used; which record that is depends on the sort chosen in
                // the switch above.
                Ixlelin.Entity.GRNHDTMEntity m_GRNHDTMEntity = lstGRNHDTMEntitys[0];

                ZZTrace.IXLELIN_DEBUG_LOG = true;
                _Entity.REC_NO = m_GRNHDTMEntity.REC_NO;
                _Entity.COMP_CODE = m_GRNHDTMEntity.COMP_CODE;
                _Entity.ODTP_STATUS = m_GRNHDTMEntity.ODTP_STATUS;
                _Entity.TRANS_CODE = m_GRNHDTMEntity.TRANS_CODE;
                _Entity.WH_CODE = m_GRNHDTMEntity.WH_CODE;
                _Entity.ODTP_CODE = m_GRNHDTMEntity.ODTP_CODE;
                _Entity.TRANS_DATE = m_GRNHDTMEntity.TRANS_DATE;
                _Entity.VEN_CODE = m_GRNHDTMEntity.VEN_CODE;
                _Entity.REFX_NO = m_GRNHDTMEntity.REFX_NO;
                _Entity.GRN_ODTP_RMKS = m_GRNHDTMEntity.GRN_ODTP_RMKS;

                // Audit dates are formatted through _Convert with the date settings, while users
                // and security codes are copied as stored. The U-prefixed entity fields mirror the
                // Z-prefixed row columns.
                _Entity.UZADD_DATE = _Convert.ToDateTimeString(m_GRNHDTMEntity.ZADD_DATE);
                _Entity.UZADD_USER = m_GRNHDTMEntity.ZADD_USER;
                _Entity.UZCHG_DATE = _Convert.ToDateTimeString(m_GRNHDTMEntity.ZCHG_DATE);
                _Entity.UZCHG_USER = m_GRNHDTMEntity.ZCHG_USER;

                _Entity.USECURITY_CODE1 = m_GRNHDTMEntity.ZSECURITY_CODE1;
                _Entity.USECURITY_CODE2 = m_GRNHDTMEntity.ZSECURITY_CODE2;
                _Entity.USECURITY_CODE3 = m_GRNHDTMEntity.ZSECURITY_CODE3;
                _Entity.USECURITY_CODE4 = m_GRNHDTMEntity.ZSECURITY_CODE4;
                _Entity.USECURITY_CODE5 = m_GRNHDTMEntity.ZSECURITY_CODE5;
                _Entity.USECURITY_CODE6 = m_GRNHDTMEntity.ZSECURITY_CODE6;

                // REFERENCE DATA , RETRIEVE AFTER
                // LOOKUP TRANS_CODE VERIFIED
                ZZTrace.Debug(ZFILE_NAME, "_Entity.TRANS_CODE=" + _Entity.TRANS_CODE);
                // The three reference lookups only fill display names. A match replaces the code
                // with the stored one and sets the matching NAME01 field; a missing or unverified
                // row leaves the name as it was and, unlike Verify, adds no exception. The same
                // pattern repeats for warehouse and vendor below, and again after saving in AddNew
                // and Update.
                if (Util.IsNullOrEmpty(_Entity.TRANS_CODE) == false)
                {
                    objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(Ixlelin.Entity.TRANCDMEntity));
                    objRetrieveEntity.Top = 1;
                    objCondition = objRetrieveEntity.NewCondition();
                    objCondition.Equals("TRANS_CODE", _Entity.TRANS_CODE);
                    _DataPermission.TABLE_NAME = "TRANCDM";
                    _DataPermission.AccessCondition(objCondition);
                    objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                    ZZTrace.Debug(ZFILE_NAME, "TRANCDM" + objEntityContainer.Count);
                    if (objEntityContainer.Count > 0)
                    {
                        Ixlelin.Entity.TRANCDMEntity objTRANCDMEntity = (Ixlelin.Entity.TRANCDMEntity)objEntityContainer[0];
                        if (objTRANCDMEntity.Verified)
                        {

                            _Entity.TRANS_CODE = objTRANCDMEntity.TRANS_CODE;
                            _Entity.TRANS_NAME01 = objTRANCDMEntity.TRANS_NAME01;

                        }
                        else
                        {
                        }
                    }
                    else
                    {
                    }
                }
                // LOOKUP WH_CODE VERIFIED
                ZZTrace.Debug(ZFILE_NAME, "_Entity.WH_CODE=" + _Entity.WH_CODE);
                if (Util.IsNullOrEmpty(_Entity.WH_CODE) == false)
                {
                    objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(Ixlelin.Entity.WHCDTBMEntity));
                    objRetrieveEntity.Top = 1;
                    objCondition = objRetrieveEntity.NewCondition();
                    objCondition.Equals("WH_CODE", _Entity.WH_CODE);
                    _DataPermission.TABLE_NAME = "WHCDTBM";
                    _DataPermission.AccessCondition(objCondition);
                    objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                    ZZTrace.Debug(ZFILE_NAME, "WHCDTBM" + objEntityContainer.Count);
                    if (objEntityContainer.Count > 0)
                    {
                        Ixlelin.Entity.WHCDTBMEntity objWHCDTBMEntity = (Ixlelin.Entity.WHCDTBMEntity)objEntityContainer[0];
                        if (objWHCDTBMEntity.Verified)
                        {

                            _Entity.WH_CODE = objWHCDTBMEntity.WH_CODE;
                            _Entity.WH_NAME01 = objWHCDTBMEntity.WH_NAME01;

                        }
                        else
                        {
                        }
                    }
                    else
                    {
                    }
                }
                // LOOKUP VEN_CODE VERIFIED
                ZZTrace.Debug(ZFILE_NAME, "_Entity.VEN_CODE=" + _Entity.VEN_CODE);
                if (Util.IsNullOrEmpty(_Entity.VEN_CODE) == false)
                {
                    objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(Ixlelin.Entity.VENRTBMEntity));
                    objRetrieveEntity.Top = 1;
                    objCondition = objRetrieveEntity.NewCondition();
                    objCondition.Equals("VEN_CODE", _Entity.VEN_CODE);
                    _DataPermission.TABLE_NAME = "VENRTBM";
                    _DataPermission.AccessCondition(objCondition);
                    objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                    ZZTrace.Debug(ZFILE_NAME, "VENRTBM" + objEntityContainer.Count);
                    if (objEntityContainer.Count > 0)
                    {
                        Ixlelin.Entity.VENRTBMEntity objVENRTBMEntity = (Ixlelin.Entity.VENRTBMEntity)objEntityContainer[0];
                        if (objVENRTBMEntity.Verified)
                        {

                            _Entity.VEN_CODE = objVENRTBMEntity.VEN_CODE;
                            _Entity.VEN_NAME01 = objVENRTBMEntity.VEN_NAME01;

                        }
                        else
                        {
                        }
                    }
                    else
                    {
                    }
                }

                // VERIFIED DATA CHANGE EVENT
                _Entity.DATA_STATUS_CODE = "Verified";
            }

            // RETURN ENTITY
            return _Entity;
        }


        /// <summary>
        /// ADDNEW ONE RECORD
        /// 1. VERIFY ENTITY
        /// 2. ADD NEW TABLE
        /// </summary>
        public UID08022AE AddNew(UID08022AE _Entity)
        {
            // The order matters: first the rights check, then ATVT_CODE is set to ADDNEW so Verify
            // skips the existing-record check, then Verify runs, and only an empty Exceptions list
            // lets the insert go ahead.
            if (_DocsPermission.AccessRight("UID08022A", ZZLOGON_ID, "ADDNEW") == false)
            {
                _Entity.Exceptions.Add(new LogisticException("UID08022A", "NotAddnewRight", ""));
                return _Entity;
            }

            // VERIFY ENTITY
            _Entity.ATVT_CODE = "ADDNEW";
            _Entity = Verify(_Entity);

            // IF DATA INVALIDATED THEN RETURN ENTITY
            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }

            // ADD NEW TABLE 
            Ixlelin.Entity.GRNHDTMEntity objGRNHDTMEntity = new Ixlelin.Entity.GRNHDTMEntity();

            // ORDER KEY
            ZZHDKeyLib objHDKeyLib = new ZZHDKeyLib();
            // ZZHDKeyLib supplies the record number as ORD_NO from the company, the order type and
            // the fixed class REC. Verify has to pass first because COMP_CODE and ODTP_CODE feed
            // the key. Whatever REC_NO the caller sent is replaced by ORD_NO.
            objHDKeyLib.Trans = Trans;
            objHDKeyLib.COMP_CODE = _Entity.COMP_CODE;
            objHDKeyLib.ODTP_CODE = _Entity.ODTP_CODE;
            objHDKeyLib.ODTP_CLASS_CODE = "REC";
            objHDKeyLib.Process();
            _Entity.REC_NO = objHDKeyLib.ORD_NO;
            objGRNHDTMEntity.REC_NO = _Entity.REC_NO;

            // CHECK INVALIDATED COLUMN HEADER TABLE
            Trans.RetrieveEntity(objGRNHDTMEntity);
            if (objGRNHDTMEntity.Verified)
            {
                // DATAEXIST ERROR
                _Entity.Exceptions.Add(new LogisticException("REC_NO", "DataExist", _Entity.REC_NO));
                return _Entity;
            }

            //ADD ZZ
            objGRNHDTMEntity.ZADD_DATE = System.DateTime.Now;
            objGRNHDTMEntity.ZADD_USER = ZZLOGON_ID;

            _DataPermission.TABLE_NAME = "GRNHDTM";
            _DataPermission.DataAccessRight();
            objGRNHDTMEntity.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
            objGRNHDTMEntity.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
            objGRNHDTMEntity.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
            objGRNHDTMEntity.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
            objGRNHDTMEntity.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
            objGRNHDTMEntity.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
            objGRNHDTMEntity.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");

            // The caller gets the same audit and security values that will be saved. UZCHG_DATE is
            // read from a row that has never been changed, so it shows whatever ZCHG_DATE holds on
            // a fresh entity.
            _Entity.UZADD_DATE = _Convert.ToDateTimeString(objGRNHDTMEntity.ZADD_DATE);
            _Entity.UZADD_USER = objGRNHDTMEntity.ZADD_USER;
            _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objGRNHDTMEntity.ZCHG_DATE);
            _Entity.UZCHG_USER = objGRNHDTMEntity.ZCHG_USER;

            _Entity.USECURITY_CODE1 = objGRNHDTMEntity.ZSECURITY_CODE1;
            _Entity.USECURITY_CODE2 = objGRNHDTMEntity.ZSECURITY_CODE2;
            _Entity.USECURITY_CODE3 = objGRNHDTMEntity.ZSECURITY_CODE3;
            _Entity.USECURITY_CODE4 = objGRNHDTMEntity.ZSECURITY_CODE4;
            _Entity.USECURITY_CODE5 = objGRNHDTMEntity.ZSECURITY_CODE5;
            _Entity.USECURITY_CODE6 = objGRNHDTMEntity.ZSECURITY_CODE6;

            // MAP ENTITY > ROW ARRTIBUTE
            objGRNHDTMEntity.REC_NO = _Entity.REC_NO;
            objGRNHDTMEntity.COMP_CODE = _Entity.COMP_CODE;
            objGRNHDTMEntity.ODTP_STATUS = _Entity.ODTP_STATUS;
            objGRNHDTMEntity.TRANS_CODE = _Entity.TRANS_CODE;
            objGRNHDTMEntity.WH_CODE = _Entity.WH_CODE;
            objGRNHDTMEntity.ODTP_CODE = _Entity.ODTP_CODE;
            objGRNHDTMEntity.TRANS_DATE = _Entity.TRANS_DATE;
            objGRNHDTMEntity.VEN_CODE = _Entity.VEN_CODE;
            objGRNHDTMEntity.REFX_NO = _Entity.REFX_NO;
            objGRNHDTMEntity.GRN_ODTP_RMKS = _Entity.GRN_ODTP_RMKS;

            // Every new header starts as Draft, whatever status the caller sent. The copy just
            // above is overwritten here, and the returned entity reports Draft too.
            _Entity.ODTP_STATUS = "Draft";
            objGRNHDTMEntity.ODTP_STATUS = _Entity.ODTP_STATUS;

            // The row is saved before the name lookups below, which only change the returned
            // entity and never the saved row.
            Trans.SaveChanges(objGRNHDTMEntity);

            ZZTrace.Debug(ZFILE_NAME, "_Entity.TRANS_CODE=" + _Entity.TRANS_CODE);
            if (Util.IsNullOrEmpty(_Entity.TRANS_CODE) == false)
            {
                objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(Ixlelin.Entity.TRANCDMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("TRANS_CODE", _Entity.TRANS_CODE);
                _DataPermission.TABLE_NAME = "TRANCDM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "TRANCDM" + objEntityContainer.Count);
                if (objEntityContainer.Count > 0)
                {
                    Ixlelin.Entity.TRANCDMEntity objTRANCDMEntity = (Ixlelin.Entity.TRANCDMEntity)objEntityContainer[0];
                    if (objTRANCDMEntity.Verified)
                    {

                        _Entity.TRANS_CODE = objTRANCDMEntity.TRANS_CODE;
                        _Entity.TRANS_NAME01 = objTRANCDMEntity.TRANS_NAME01;

                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }

            ZZTrace.Debug(ZFILE_NAME, "_Entity.WH_CODE=" + _Entity.WH_CODE);
            if (Util.IsNullOrEmpty(_Entity.WH_CODE) == false)
            {
                objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(Ixlelin.Entity.WHCDTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("WH_CODE", _Entity.WH_CODE);
                _DataPermission.TABLE_NAME = "WHCDTBM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "WHCDTBM" + objEntityContainer.Count);
                if (objEntityContainer.Count > 0)
                {
                    Ixlelin.Entity.WHCDTBMEntity objWHCDTBMEntity = (Ixlelin.Entity.WHCDTBMEntity)objEntityContainer[0];
                    if (objWHCDTBMEntity.Verified)
                    {

                        _Entity.WH_CODE = objWHCDTBMEntity.WH_CODE;
                        _Entity.WH_NAME01 = objWHCDTBMEntity.WH_NAME01;

                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }

            ZZTrace.Debug(ZFILE_NAME, "_Entity.VEN_CODE=" + _Entity.VEN_CODE);
            if (Util.IsNullOrEmpty(_Entity.VEN_CODE) == false)
            {
                objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(Ixlelin.Entity.VENRTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("VEN_CODE", _Entity.VEN_CODE);
                _DataPermission.TABLE_NAME = "VENRTBM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "VENRTBM" + objEntityContainer.Count);
                if (objEntityContainer.Count > 0)
                {
                    Ixlelin.Entity.VENRTBMEntity objVENRTBMEntity = (Ixlelin.Entity.VENRTBMEntity)objEntityContainer[0];
                    if (objVENRTBMEntity.Verified)
                    {

                        _Entity.VEN_CODE = objVENRTBMEntity.VEN_CODE;
                        _Entity.VEN_NAME01 = objVENRTBMEntity.VEN_NAME01;

                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }

            // RETURN ENTITY
            _Entity.DATA_STATUS_CODE = "Verified";
            // Verified tells the caller that the entity now matches a stored record with its
            // generated REC_NO.
            return _Entity;
        }

        /// <summary>
        /// UPDATE ONE TABLE BY KEY
        /// </summary>
        public UID08022AE Update(UID08022AE _Entity)
        {
            // The update right is checked before anything else; a missing right is reported in
            // Exceptions, not thrown.
            if (_DocsPermission.AccessRight("UID08022A", ZZLOGON_ID, "UPDATE") == false)
            {
                _Entity.Exceptions.Add(new LogisticException("UID08022A", "NotUpdateRight", ""));
                return _Entity;
            }

            // VERIFY ENTITY
            _Entity.ATVT_CODE = "UPDATE";

            // ATVT_CODE was set to UPDATE on the line above, so this block always runs: the header
            // must exist and must not be Posted, otherwise the method throws. Verify below repeats
            // the same check, because it sees the same activity code.
            if (_Entity.ATVT_CODE != "ADDNEW")
            {
                Dot.StreamObject.CriteriaRetrieve objRetrieveGRNHDTM = new Dot.StreamObject.CriteriaRetrieve(typeof(Ixlelin.Entity.GRNHDTMEntity));
                objCondition = objRetrieveGRNHDTM.NewCondition();
                objCondition.Equals("REC_NO", _Entity.REC_NO);
                Dot.StreamObject.EntityObject objGRNHDTM = Trans.RetrieveEntity(objRetrieveGRNHDTM);
                if (objGRNHDTM != null)
                {
                    Ixlelin.Entity.GRNHDTMEntity m_GRNHDTMEntity = (Ixlelin.Entity.GRNHDTMEntity)objGRNHDTM;
                    if (m_GRNHDTMEntity.ODTP_STATUS == "Posted")
                    {
                        throw new LogisticException("REC_NO", "Posted", _Entity.REC_NO);
                    }
                }
                else
                {
                    throw new LogisticException("REC_NO", "DataNotFd", _Entity.REC_NO);
                }
            }

            if (_Entity.REC_NO == "")
            {
                _Entity.Exceptions.Add(new LogisticException("REC_NO", "DataMiss", ""));
            }

            _Entity = Verify(_Entity);

            // IF INVALIDATED THEN RETURN ERROR
            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }

            // RETRIEVE FOR UPDATE
            objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(Ixlelin.Entity.GRNHDTMEntity));
            objCondition = objRetrieveEntity.NewCondition();
            objCondition.Equals("REC_NO", _Entity.REC_NO);
            // TABLE_NAME is reset because Verify left it pointing at a master table.
            // UpdateCondition, not AccessCondition, limits this fetch, so a row that it filters
            // out ends in DataNotFd below.
            _DataPermission.TABLE_NAME = "GRNHDTM";
            _DataPermission.UpdateCondition(objCondition);
            Dot.StreamObject.EntityObject objEntity = Trans.RetrieveEntity(objRetrieveEntity);

            // UPDATE CASE : OPERATION VIEW
            if (objEntity != null)
            {
                Ixlelin.Entity.GRNHDTMEntity objGRNHDTMEntity = (Ixlelin.Entity.GRNHDTMEntity)objEntity;
                if (objGRNHDTMEntity.Verified)
                {
                    // Only the change stamp is refreshed. ZADD_DATE, ZADD_USER and the security
                    // codes keep their stored values because nothing assigns them here.
                    objGRNHDTMEntity.ZCHG_DATE = System.DateTime.Now;
                    objGRNHDTMEntity.ZCHG_USER = ZZLOGON_ID;

                    // MAP ENTITY > ROW ARRTIBUTE
                    objGRNHDTMEntity.REC_NO = _Entity.REC_NO;
                    objGRNHDTMEntity.COMP_CODE = _Entity.COMP_CODE;
                    // ODTP_STATUS is written from the caller's entity as sent, unlike AddNew,
                    // which sets Draft; the Posted check above looked only at the stored status.
                    objGRNHDTMEntity.ODTP_STATUS = _Entity.ODTP_STATUS;
                    objGRNHDTMEntity.TRANS_CODE = _Entity.TRANS_CODE;
                    objGRNHDTMEntity.WH_CODE = _Entity.WH_CODE;
                    objGRNHDTMEntity.ODTP_CODE = _Entity.ODTP_CODE;
                    objGRNHDTMEntity.TRANS_DATE = _Entity.TRANS_DATE;
                    objGRNHDTMEntity.VEN_CODE = _Entity.VEN_CODE;
                    objGRNHDTMEntity.REFX_NO = _Entity.REFX_NO;
                    objGRNHDTMEntity.GRN_ODTP_RMKS = _Entity.GRN_ODTP_RMKS;

                    // Saved before the name lookups, which change only the returned entity.
                    Trans.SaveChanges(objGRNHDTMEntity);

                    ZZTrace.Debug(ZFILE_NAME, "_Entity.TRANS_CODE=" + _Entity.TRANS_CODE);
                    if (Util.IsNullOrEmpty(_Entity.TRANS_CODE) == false)
                    {
                        objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(Ixlelin.Entity.TRANCDMEntity));
                        objRetrieveEntity.Top = 1;
                        objCondition = objRetrieveEntity.NewCondition();
                        objCondition.Equals("TRANS_CODE", _Entity.TRANS_CODE);
                        _DataPermission.TABLE_NAME = "TRANCDM";
                        _DataPermission.AccessCondition(objCondition);
                        objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                        ZZTrace.Debug(ZFILE_NAME, "TRANCDM" + objEntityContainer.Count);
                        if (objEntityContainer.Count > 0)
                        {
                            Ixlelin.Entity.TRANCDMEntity objTRANCDMEntity = (Ixlelin.Entity.TRANCDMEntity)objEntityContainer[0];
                            if (objTRANCDMEntity.Verified)
                            {

                                _Entity.TRANS_CODE = objTRANCDMEntity.TRANS_CODE;
                                _Entity.TRANS_NAME01 = objTRANCDMEntity.TRANS_NAME01;

                            }
                            else
                            {
                            }
                        }
                        else
                        {
                        }
                    }

                    ZZTrace.Debug(ZFILE_NAME, "_Entity.WH_CODE=" + _Entity.WH_CODE);
                    if (Util.IsNullOrEmpty(_Entity.WH_CODE) == false)
                    {
                        objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(Ixlelin.Entity.WHCDTBMEntity));
                        objRetrieveEntity.Top = 1;
                        objCondition = objRetrieveEntity.NewCondition();
                        objCondition.Equals("WH_CODE", _Entity.WH_CODE);
                        _DataPermission.TABLE_NAME = "WHCDTBM";
                        _DataPermission.AccessCondition(objCondition);
                        objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                        ZZTrace.Debug(ZFILE_NAME, "WHCDTBM" + objEntityContainer.Count);
                        if (objEntityContainer.Count > 0)
                        {
                            Ixlelin.Entity.WHCDTBMEntity objWHCDTBMEntity = (Ixlelin.Entity.WHCDTBMEntity)objEntityContainer[0];
                            if (objWHCDTBMEntity.Verified)
                            {

                                _Entity.WH_CODE = objWHCDTBMEntity.WH_CODE;
                                _Entity.WH_NAME01 = objWHCDTBMEntity.WH_NAME01;

                            }
                            else
                            {
                            }
                        }
                        else
                        {
                        }
                    }
                    
                    ZZTrace.Debug(ZFILE_NAME, "_Entity.VEN_CODE=" + _Entity.VEN_CODE);
                    if (Util.IsNullOrEmpty(_Entity.VEN_CODE) == false)
                    {
                        objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(Ixlelin.Entity.VENRTBMEntity));
                        objRetrieveEntity.Top = 1;
                        objCondition = objRetrieveEntity.NewCondition();
                        objCondition.Equals("VEN_CODE", _Entity.VEN_CODE);
                        _DataPermission.TABLE_NAME = "VENRTBM";
                        _DataPermission.AccessCondition(objCondition);
                        objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                        ZZTrace.Debug(ZFILE_NAME, "VENRTBM" + objEntityContainer.Count);
                        if (objEntityContainer.Count > 0)
                        {
                            Ixlelin.Entity.VENRTBMEntity objVENRTBMEntity = (Ixlelin.Entity.VENRTBMEntity)objEntityContainer[0];
                            if (objVENRTBMEntity.Verified)
                            {

                                _Entity.VEN_CODE = objVENRTBMEntity.VEN_CODE;
                                _Entity.VEN_NAME01 = objVENRTBMEntity.VEN_NAME01;

                            }
                            else
                            {
                            }
                        }
                        else
                        {
                        }
                    }


                    // Audit and security fields are read back from the updated row, so the caller
                    // sees the new change stamp together with the original creation values.
                    _Entity.UZADD_DATE = _Convert.ToDateTimeString(objGRNHDTMEntity.ZADD_DATE);
                    _Entity.UZADD_USER = objGRNHDTMEntity.ZADD_USER;
                    _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objGRNHDTMEntity.ZCHG_DATE);
                    _Entity.UZCHG_USER = objGRNHDTMEntity.ZCHG_USER;

                    _Entity.USECURITY_CODE1 = objGRNHDTMEntity.ZSECURITY_CODE1;
                    _Entity.USECURITY_CODE2 = objGRNHDTMEntity.ZSECURITY_CODE2;
                    _Entity.USECURITY_CODE3 = objGRNHDTMEntity.ZSECURITY_CODE3;
                    _Entity.USECURITY_CODE4 = objGRNHDTMEntity.ZSECURITY_CODE4;
                    _Entity.USECURITY_CODE5 = objGRNHDTMEntity.ZSECURITY_CODE5;
                    _Entity.USECURITY_CODE6 = objGRNHDTMEntity.ZSECURITY_CODE6;

                    // VERIFIED DATA CHANGE EVENT
                    _Entity.DATA_STATUS_CODE = "Verified";
                }
                else
                {
                    // The row came back but is not Verified, which is handled the same way as no
                    // row at all.
                    _Entity.Exceptions.Add(new LogisticException("REC_NO", "DataNotFd", ""));
                }
            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("REC_NO", "DataNotFd", ""));
            }

            // RETURN ENTITY
            return _Entity;
        }

        /// <summary>
        /// DELETE ONE TABLE BY KEY
        /// </summary>
        public UID08022AE Delete(UID08022AE _Entity)
        {
            // The delete right is checked first; without it the entity returns with NotDeleteRight
            // and nothing is looked up.
            if (_DocsPermission.AccessRight("UID08022A", ZZLOGON_ID, "DELETE") == false)
            {
                _Entity.Exceptions.Add(new LogisticException("UID08022A", "NotDeleteRight", ""));
                return _Entity;
            }

            // VERIFY ENTITY
            _Entity.ATVT_CODE = "DELETE";

            // An empty key returns at once with DataMiss, before any lookup runs.
            if (_Entity.REC_NO == "")
            {
                _Entity.Exceptions.Add(new LogisticException("REC_NO", "DataMiss", ""));
                return _Entity;
            }

            // ATVT_CODE is DELETE here, so this block always runs and throws when the header is
            // missing or already Posted; a posted record cannot be deleted through this method.
            if (_Entity.ATVT_CODE != "ADDNEW")
            {
                Dot.StreamObject.CriteriaRetrieve objRetrieveGRNHDTM = new Dot.StreamObject.CriteriaRetrieve(typeof(Ixlelin.Entity.GRNHDTMEntity));
                objCondition = objRetrieveGRNHDTM.NewCondition();
                objCondition.Equals("REC_NO", _Entity.REC_NO);
                Dot.StreamObject.EntityObject objGRNHDTM = Trans.RetrieveEntity(objRetrieveGRNHDTM);
                if (objGRNHDTM != null)
                {
                    Ixlelin.Entity.GRNHDTMEntity m_GRNHDTMEntity = (Ixlelin.Entity.GRNHDTMEntity)objGRNHDTM;
                    if (m_GRNHDTMEntity.ODTP_STATUS == "Posted")
                    {
                        throw new LogisticException("REC_NO", "Posted", _Entity.REC_NO);
                    }
                }
                else
                {
                    throw new LogisticException("REC_NO", "DataNotFd", _Entity.REC_NO);
                }
            }

            // RETRIEVE FOR DELETE WITH ENTITY
            objRetrieveEntity = new Dot.StreamObject.CriteriaRetrieve(typeof(Ixlelin.Entity.GRNHDTMEntity));
            objCondition = objRetrieveEntity.NewCondition();
            objCondition.Equals("REC_NO", _Entity.REC_NO);
            // DeleteCondition narrows the fetch to rows the user may delete; a row it filters out
            // ends in DataNotFd below.
            _DataPermission.DeleteCondition(objCondition);
            Dot.StreamObject.EntityObject objEntity = Trans.RetrieveEntity(objRetrieveEntity);

            // DELETE CASE : OPERATION VIEW
            if (objEntity != null)
            {
                if (objEntity.Verified)
                {
                    // The header is deleted first, then every GRNDTLM detail row with the same
                    // REC_NO. The detail fetch adds no permission condition, so all lines of the
                    // record are removed; with no detail lines only the header goes.
                    Trans.DeleteEntity(objEntity);

                    Dot.StreamObject.CriteriaRetrieve objRetrieveGRNDTLM = new Dot.StreamObject.CriteriaRetrieve(typeof(Ixlelin.Entity.GRNDTLMEntity));
                    objCondition = objRetrieveGRNDTLM.NewCondition();
                    objCondition.Equals("REC_NO", _Entity.REC_NO);
                    List<EntityObject> m_oEntitys = Trans.RetrieveEntitys(objRetrieveGRNDTLM);

                    for (int i = 0; i < m_oEntitys.Count; i++)
                    {
                        Trans.DeleteEntity(m_oEntitys[i]);
                    }
                }
                else
                {
                    _Entity.Exceptions.Add(new LogisticException("REC_NO", "DataNotFd", ""));
                    return _Entity;
                }
            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("REC_NO", "DataNotFd", ""));
            }

            // RETURN ENTITY
            return _Entity;
        }

        /// <summary>
        /// POST RECORD : UPDATE PO RECEIVED QTY AND ADD STOCK TRANSACTION PER DETAIL
        /// </summary>
        public UID08022AE UserDefine(XEventArgs objEventArgs, UID08022AE _Entity)
        {
            // Posting is guarded by the UPDATE right, the same right that Update uses.
            if (_DocsPermission.AccessRight("UID08022A", ZZLOGON_ID, "UPDATE") == false)
            {
                _Entity.Exceptions.Add(new LogisticException("UID08022A", "NotUpdateRight", ""));
                return _Entity;
            }

            // Unlike the other operations, a missing key, a missing header and an already posted
            // header all throw here instead of being added to Exceptions.
            if (_Entity.REC_NO == "")
            {
                throw new LogisticException("REC_NO", "DataMiss", "");
            }

            Dot.StreamObject.CriteriaRetrieve pCriteriaRetrieve = new Dot.StreamObject.CriteriaRetrieve(typeof(Ixlelin.Entity.GRNHDTMEntity));
            pCriteriaRetrieve.Top = 1;
            Dot.StreamObject.Condition pCondition = pCriteriaRetrieve.NewCondition();
            pCondition.Equals("REC_NO", _Entity.REC_NO);
            // At most one header is read; a null or empty result throws DataNotFd with the key.
            List<EntityObject> pEntitys = Trans.RetrieveEntitys(pCriteriaRetrieve);

            if (pEntitys == null || pEntitys.Count == 0)
            {
                throw new LogisticException("REC_NO", "DataNotFd", _Entity.REC_NO);
            }
            Ixlelin.Entity.GRNHDTMEntity pEntity = (Ixlelin.Entity.GRNHDTMEntity)pEntitys[0];

            if (pEntity.ODTP_STATUS == "Posted")
            {
                throw new LogisticException("REC_NO", "Posted", _Entity.REC_NO);
            }

            // The header is marked Posted and saved before any detail line is processed. The
            // status change goes through the same Trans object as the purchase-order updates and
            // stock transactions that follow.
            pEntity.ODTP_STATUS = "Posted";

            Trans.SaveChanges(pEntity);

            Dot.StreamObject.CriteriaRetrieve pCriteriaRetrieveGRNDTLM = new Dot.StreamObject.CriteriaRetrieve(typeof(Ixlelin.Entity.GRNDTLMEntity));
            pCondition = pCriteriaRetrieveGRNDTLM.NewCondition();
            pCondition.Equals("REC_NO", _Entity.REC_NO);
            // Every GRNDTLM line with this REC_NO is posted in retrieval order. A header with no
            // lines is marked Posted and nothing else happens.
            List<EntityObject> lstGRNDTLMEntitys = Trans.RetrieveEntitys(pCriteriaRetrieveGRNDTLM);

            ZZTrace.Debug(ZFILE_NAME, "UID08021A_POSTED.....11");

            for (int i = 0; i < lstGRNDTLMEntitys.Count; i++)
            {
                Ixlelin.Entity.GRNDTLMEntity m_GRNDTLMEntity = (Ixlelin.Entity.GRNDTLMEntity)lstGRNDTLMEntitys[i];
                ZZTrace.Debug(ZFILE_NAME, "UID08021A_POSTED.....2");
                ZZTrace.Debug(ZFILE_NAME, m_GRNDTLMEntity.REC_DT);

                // The transaction code is looked up once per line using the header's TRANS_CODE;
                // if no row is found, the whole post throws DataNotFd.
                Dot.StreamObject.CriteriaRetrieve objRetrieveTRANCDM = new Dot.StreamObject.CriteriaRetrieve(typeof(Ixlelin.Entity.TRANCDMEntity));
                pCondition = objRetrieveTRANCDM.NewCondition();
                pCondition.Equals("TRANS_CODE", pEntity.TRANS_CODE);
                Dot.StreamObject.EntityObject objTRANCDM = Trans.RetrieveEntity(objRetrieveTRANCDM);
                Ixlelin.Entity.TRANCDMEntity m_TRANCDMEntity;
                if (objTRANCDM != null)
                {
                    m_TRANCDMEntity = (Ixlelin.Entity.TRANCDMEntity)objTRANCDM;
                }
                else
                {
                    throw new LogisticException("TRANS_CODE", "DataNotFd", pEntity.TRANS_CODE);
                }

                // A ZZTRANTBM is built for each detail line. Code, date and warehouse come from
                // the header; batch date and number come from the line's REC_DT and REC_NO;
                // quantities, currency, rate, price, reference and the six user fields also come
                // from the line. Its UID_CODE is this class's ZFILE_NAME and its type code is REC.
                ZZTRANTBM objZZTRANTBM = new ZZTRANTBM();
                objZZTRANTBM.TRANS_CODE = pEntity.TRANS_CODE;
                objZZTRANTBM.TRANS_DATE = pEntity.TRANS_DATE;
                objZZTRANTBM.WH_CODE = pEntity.WH_CODE;

                objZZTRANTBM.ZZLOGON_ID = ZZLOGON_ID;
                objZZTRANTBM.ZZLiveBlock = ZZLiveBlock;
                objZZTRANTBM.UID_CODE = ZFILE_NAME;
                objZZTRANTBM.TRANS_TP_CODE = "REC";
                objZZTRANTBM.Trans = Trans;
               
                objZZTRANTBM.BAT_DT = m_GRNDTLMEntity.REC_DT;
                objZZTRANTBM.BAT_NO = m_GRNDTLMEntity.REC_NO;

                objZZTRANTBM.TRANS_QTY = m_GRNDTLMEntity.TRANS_QTY;
                objZZTRANTBM.TRANS_QTY2 = m_GRNDTLMEntity.TRANS_QTY2;

                objZZTRANTBM.CCY_CODE = m_GRNDTLMEntity.CCY_CODE;
                objZZTRANTBM.XCHG_RATE = m_GRNDTLMEntity.XCHG_RATE;
                objZZTRANTBM.UNIT_PRICE = m_GRNDTLMEntity.UNIT_PRICE;
                objZZTRANTBM.REFX_NO = m_GRNDTLMEntity.REFX_NO;

                objZZTRANTBM.TRANS_UDFX1 = m_GRNDTLMEntity.TRANS_UDFX1;
                objZZTRANTBM.TRANS_UDFX2 = m_GRNDTLMEntity.TRANS_UDFX2;
                objZZTRANTBM.TRANS_UDFX3 = m_GRNDTLMEntity.TRANS_UDFX3;
                objZZTRANTBM.TRANS_UDFX4 = m_GRNDTLMEntity.TRANS_UDFX4;
                objZZTRANTBM.TRANS_UDFX5 = m_GRNDTLMEntity.TRANS_UDFX5;
                objZZTRANTBM.TRANS_UDFX6 = m_GRNDTLMEntity.TRANS_UDFX6;

                objZZTRANTBM.ITEM_NO = m_GRNDTLMEntity.ITEM_NO;
                // A line with zero or negative quantity stops the post with Invalid, after any
                // earlier lines in this loop have already been processed.
                if (m_GRNDTLMEntity.TRANS_QTY <= 0)
                {
                    throw new LogisticException("TRANS_QTY", "Invalid", m_GRNDTLMEntity.TRANS_QTY.ToString());
                }

                Dot.StreamObject.CriteriaRetrieve objRetrievePORDTLM = new Dot.StreamObject.CriteriaRetrieve(typeof(Ixlelin.Entity.PORDTLMEntity));
                pCondition = objRetrievePORDTLM.NewCondition();
                // The line is linked to its purchase-order line by matching TRANS_PO_DT against
                // PO_DT; if no purchase-order line is found, the post throws DataNotFd with that
                // value.
                pCondition.Equals("PO_DT", m_GRNDTLMEntity.TRANS_PO_DT);
                Dot.StreamObject.EntityObject objPORDTLM = Trans.RetrieveEntity(objRetrievePORDTLM);
                Ixlelin.Entity.PORDTLMEntity oPORDTLMEntity;

                if (objPORDTLM != null)
                {
                    oPORDTLMEntity = (Ixlelin.Entity.PORDTLMEntity)objPORDTLM;

                    // Over-receipt check: the quantity already received, minus the quantity
                    // returned, plus this line must not exceed the requested quantity. Example:
                    // PO_REQ_QTY 100, PO_REC_QTY 60 and PO_RTV_QTY 0; a line of 30 gives 90, which
                    // is allowed, so received becomes 90 and PO_BAL_QTY becomes 10. A line of 50
                    // gives 110 and throws OVER_REC.
                    if ((oPORDTLMEntity.PO_REC_QTY - oPORDTLMEntity.PO_RTV_QTY + m_GRNDTLMEntity.TRANS_QTY) > oPORDTLMEntity.PO_REQ_QTY)
                    {
                        throw new LogisticException("TRANS_QTY", "OVER_REC", "");
                    }
                    oPORDTLMEntity.PO_REC_QTY = oPORDTLMEntity.PO_REC_QTY + m_GRNDTLMEntity.TRANS_QTY;
                    oPORDTLMEntity.PO_BAL_QTY = oPORDTLMEntity.PO_REQ_QTY - oPORDTLMEntity.PO_REC_QTY;
                    // The stock transaction uses the purchase-order unit price, replacing the
                    // UNIT_PRICE copied from the detail line above.
                    objZZTRANTBM.UNIT_PRICE = oPORDTLMEntity.PO_UNIT_PRICE;
                    Trans.SaveChanges(oPORDTLMEntity);
                }
                else
                {
                    throw new LogisticException("PO_DT", "DataNotFd", m_GRNDTLMEntity.TRANS_PO_DT);
                }
                ZZTrace.Debug(ZFILE_NAME, "UID08021A_POSTED.....A");

                // IncreaseTransaction runs only after the purchase-order line has been saved, so
                // each line first updates its purchase order and then adds its stock movement.
                objZZTRANTBM.IncreaseTransaction();

                ZZTrace.Debug(ZFILE_NAME, "UID08021A_POSTED.....B");
            }
            ZZTrace.Debug(ZFILE_NAME, "UID08021A_POSTED.....");
            // The caller's entity only receives the new status, Posted; its other fields are left
            // as sent.
            _Entity.ODTP_STATUS = pEntity.ODTP_STATUS;
            return _Entity;
        }

    }
}
