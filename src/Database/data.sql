-- The data the screen needs to run: one signed-in user (live block LB0001) with every right on
-- UID08022A, captions, the quick-search query, toolbar, custom fields, masters and receipts.

INSERT INTO ZZLIVEBLOCK VALUES ('LB0001', 'ADMIN', 'EN');
INSERT INTO ZZDOCSRIGHT VALUES ('UID08022A', 'ADMIN', 'ACCESS'), ('UID08022A', 'ADMIN', 'ADDNEW'),
    ('UID08022A', 'ADMIN', 'UPDATE'), ('UID08022A', 'ADMIN', 'DELETE'), ('UID08022A', 'ADMIN', 'SECURITY_CODE');
INSERT INTO ZZDATARIGHT VALUES ('ADMIN', 'GRNHDTM', 'HQ', '', '', '', '', '', 50);
INSERT INTO ZZSETTING VALUES ('ZZLOOKUP_ANY_COLUMN', 'YES'), ('ZZOrderByAsc', 'YES');
INSERT INTO ZZDEFAULT VALUES ('UID08022A', 'COMP_CODE', 'C01'), ('UID08022A', 'TRANS_CODE', 'GR'),
    ('UID08022A', 'ODTP_CODE', 'GRN'), ('UID08022A', 'TRANS_DATE', 'TODAY');
INSERT INTO ZZDOCNO VALUES ('C01', 'GRN', 'REC', 3);

INSERT INTO ZZCAPTION VALUES
    ('UID08022A', 'lbl_ZZLOOKUP_ANY_COLUMN', 'Any column'),
    ('UID08022A', 'lbl_REC_NO', 'Receipt no.'),
    ('UID08022A', 'lbl_COMP_CODE', 'Company'),
    ('UID08022A', 'lbl_ODTP_STATUS', 'Status'),
    ('UID08022A', 'lbl_TRANS_CODE', 'Transaction'),
    ('UID08022A', 'lbl_TRANS_NAME01', 'Transaction name'),
    ('UID08022A', 'lbl_WH_CODE', 'Warehouse'),
    ('UID08022A', 'lbl_WH_NAME01', 'Warehouse name'),
    ('UID08022A', 'lbl_ODTP_CODE', 'Order type'),
    ('UID08022A', 'lbl_TRANS_DATE', 'Receipt date'),
    ('UID08022A', 'lbl_VEN_CODE', 'Vendor'),
    ('UID08022A', 'lbl_VEN_NAME01', 'Vendor name'),
    ('UID08022A', 'lbl_REFX_NO', 'Reference no.'),
    ('UID08022A', 'lbl_GRN_ODTP_RMKS', 'Remarks'),
    ('UID08022A', 'lbl_USECURITY_CODE1', 'Security code 1'),
    ('UID08022A', 'lbl_USECURITY_CODE2', 'Security code 2'),
    ('UID08022A', 'lbl_USECURITY_CODE3', 'Security code 3'),
    ('UID08022A', 'lbl_USECURITY_CODE4', 'Security code 4'),
    ('UID08022A', 'lbl_USECURITY_CODE5', 'Security code 5'),
    ('UID08022A', 'lbl_USECURITY_CODE6', 'Security code 6'),
    ('UID08022A', 'lbl_USECURITY_RIGHT', 'Security right'),
    ('UID08022A', 'lbl_USTAGE_CODE', 'Stage'),
    ('UID08022A', 'lbl_UZADD_DATE', 'Added on'),
    ('UID08022A', 'lbl_UZADD_USER', 'Added by'),
    ('UID08022A', 'lbl_UZCHG_DATE', 'Changed on'),
    ('UID08022A', 'lbl_UZCHG_USER', 'Changed by'),
    ('UID08022A', 'lbl_UXDIR_CODE', 'Directory'),
    ('UID08022A', 'lbl_XUID_CODE', 'Screen'),
    ('UID08022A', 'lbl_CDF_INSPECTED', 'Inspected'),
    ('', 'lbl_Date_Column_Title', 'yyyy-mm-dd');

INSERT INTO ZZQUERY VALUES ('QID08022A', 'GRNHDTM', 'GRNHDTM.REC_NO');
INSERT INTO ZZQUERYCOL VALUES ('QID08022A', 1, 'GRNHDTM', 'REC_NO', 'REC_NO'),
    ('QID08022A', 2, 'GRNHDTM', 'COMP_CODE', 'COMP_CODE'), ('QID08022A', 3, 'GRNHDTM', 'ODTP_STATUS', 'ODTP_STATUS'),
    ('QID08022A', 4, 'GRNHDTM', 'TRANS_CODE', 'TRANS_CODE'), ('QID08022A', 5, 'GRNHDTM', 'WH_CODE', 'WH_CODE'),
    ('QID08022A', 6, 'GRNHDTM', 'ODTP_CODE', 'ODTP_CODE'), ('QID08022A', 7, 'GRNHDTM', 'VEN_CODE', 'VEN_CODE'),
    ('QID08022A', 8, 'GRNHDTM', 'REFX_NO', 'REFX_NO'), ('QID08022A', 9, 'GRNHDTM', 'GRN_ODTP_RMKS', 'GRN_ODTP_RMKS');

INSERT INTO ZZBUTTON VALUES
    ('BASIC_POST', 1, 'TOOLBAR', 'First', 'RETRIEVE/FIRST', 'VIEW'),
    ('BASIC_POST', 2, 'TOOLBAR', 'Prev', 'RETRIEVE/PREV', 'VIEW'),
    ('BASIC_POST', 3, 'TOOLBAR', 'Next', 'RETRIEVE/NEXT', 'VIEW'),
    ('BASIC_POST', 4, 'TOOLBAR', 'Last', 'RETRIEVE/LAST', 'VIEW'),
    ('BASIC_POST', 5, 'TOOLBAR', 'Find', 'RETRIEVE/LOOKUP', 'VIEW'),
    ('BASIC_POST', 6, 'TOOLBAR', 'New', 'DEFAULT', 'ADDNEW'),
    ('BASIC_POST', 7, 'TOOLBAR', 'Save new', 'ADDNEW', 'VIEW'),
    ('BASIC_POST', 8, 'TOOLBAR', 'Edit', 'RETRIEVE', 'UPDATE'),
    ('BASIC_POST', 9, 'TOOLBAR', 'Save changes', 'UPDATE', 'VIEW'),
    ('BASIC_POST', 10, 'TOOLBAR', 'Delete', 'DELETE', 'VIEW'),
    ('BASIC_POST', 11, 'TOOLBAR', 'Post', 'USERDEF/POST', 'VIEW'),
    ('BASIC_POST', 12, 'TOOLBAR', 'Cancel', 'RETRIEVE/CANCEL', 'VIEW');

INSERT INTO ZZCDF VALUES
    ('UID08022A', 'ARRIVED', 'D', 'Arrived on', '', 10, 0, 'ADDNEW,UPDATE', 'Y', 114500),
    ('UID08022A', 'INSPECTED', 'L', 'Inspected', 'lbl_CDF_INSPECTED', 1, 0, 'ADDNEW,UPDATE', 'Y', 114600),
    ('UID08022A', 'PALLETS', 'N', 'Pallets', '', 5, 0, 'ADDNEW,UPDATE', 'Y', 114700),
    ('UID08022A', 'CARRIER', '', 'Carrier', '', 20, 0, 'ADDNEW,UPDATE', 'Y', 114800);

INSERT INTO ZNCOMPTM VALUES ('C01'), ('C02');
INSERT INTO TRANCDM VALUES ('GR', 'Goods receipt', 'WH01'), ('GC', 'Consignment receipt', 'WH02');
INSERT INTO WHCDTBM VALUES ('WH01', 'Main warehouse'), ('WH02', 'Annex');
INSERT INTO VENRTBM VALUES ('V001', 'Acme Supplies'), ('V002', 'Globex Trading');
INSERT INTO ZUODTPTM VALUES ('GRN'), ('GRX');

INSERT INTO PORDTLM VALUES ('PO0001-01', 100, 4, 0, 96, 2.5), ('PO0001-02', 50, 0, 0, 50, 12),
    ('PO0002-01', 20, 15, 0, 5, 7.25);

INSERT INTO GRNHDTM VALUES
    ('GRN000001', 'C01', 'Draft', 'GR', 'WH01', 'GRN', '2026-11-02 00:00:00', 'V001', 'INV-1001', 'First delivery',
     '2026-11-02 09:00:00', 'ADMIN', NULL, '', 'HQ', '', '', '', '', '', 50),
    ('GRN000002', 'C01', 'Draft', 'GC', 'WH02', 'GRN', '2026-11-05 00:00:00', 'V002', 'INV-2002', 'Consignment',
     '2026-11-05 10:30:00', 'ADMIN', NULL, '', 'HQ', '', '', '', '', '', 50),
    ('GRN000003', 'C01', 'Posted', 'GR', 'WH01', 'GRN', '2026-11-09 00:00:00', 'V001', 'INV-1003', 'Posted receipt',
     '2026-11-09 14:00:00', 'ADMIN', NULL, '', 'HQ', '', '', '', '', '', 50);

INSERT INTO GRNDTLM VALUES
    ('GRN000001-01', 'GRN000001', 'ITEM-A', 10, 0, 'USD', 1, 2.5, 'INV-1001', '', '', '', '', '', '', 'PO0001-01'),
    ('GRN000001-02', 'GRN000001', 'ITEM-B', 5, 0, 'USD', 1, 12, 'INV-1001', '', '', '', '', '', '', 'PO0001-02'),
    ('GRN000002-01', 'GRN000002', 'ITEM-C', 3, 0, 'USD', 1, 7.25, 'INV-2002', '', '', '', '', '', '', 'PO0002-01'),
    ('GRN000003-01', 'GRN000003', 'ITEM-A', 4, 0, 'USD', 1, 2.5, 'INV-1003', '', '', '', '', '', '', 'PO0001-01');
