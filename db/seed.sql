-- Seed data. The two live blocks stand in for the sign-in program, which is not part of this
-- project: LB-ADMIN has every right on UID02206A, LB-VIEWER may only look.
INSERT INTO ZZLIVEBLOCK VALUES ('LB-ADMIN', 'ADMIN', 'en'), ('LB-VIEWER', 'VIEWER', 'en');
INSERT INTO ZZDOCSRIGHT VALUES ('UID02206A', 'ADMIN', 'ACCESS'), ('UID02206A', 'ADMIN', 'ADDNEW'),
	('UID02206A', 'ADMIN', 'UPDATE'), ('UID02206A', 'ADMIN', 'DELETE'), ('UID02206A', 'ADMIN', 'SECURITY_CODE'),
	('UID02206A', 'VIEWER', 'ACCESS');
INSERT INTO ZZDATARIGHT VALUES ('ADMIN', 'AREHDTM', 'HQ', 'AR', '', '', '', '', 50, 90, 70, 60);

INSERT INTO ZNCOMPTM VALUES ('C01'), ('C02');
INSERT INTO ZUODTPTM VALUES ('RC'), ('RD');
INSERT INTO CCYRTBM VALUES ('USD', 1), ('EUR', 1.08), ('HKD', 0.12821);
INSERT INTO BPNRTBM VALUES ('CUS001', 'Northwind Traders'), ('CUS002', 'Contoso Ltd');

INSERT INTO ZZSETTING VALUES ('ZZLOOKUP_ANY_COLUMN', 'YES'), ('ZZOrderByAsc', 'YES');
INSERT INTO ZZDEFAULT VALUES ('UID02206A', 'COMP_CODE', 'C01'), ('UID02206A', 'ODTP_CODE', 'RC'),
	('UID02206A', 'CCY_CODE', 'USD'), ('UID02206A', 'TRANS_DATE', 'TODAY'), ('UID02206A', 'EFFECT_DATE', 'TODAY');
INSERT INTO ZZSTATUSCHECK VALUES ('ODTP_CODE_HD', 'Posted', 'UPDATE', 'StatusPosted'),
	('ODTP_CODE_HD', 'Posted', 'DELETE', 'StatusPosted');
INSERT INTO ZZUSQL VALUES ('QID02206A', 'SELECT AREHDTM.ARE_NO, AREHDTM.COMP_CODE, AREHDTM.ODTP_STATUS, AREHDTM.ODTP_CODE, AREHDTM.CCY_CODE, AREHDTM.CUS_CODE, AREHDTM.CHQ_NO, AREHDTM.ARE_ODTP_RMKS FROM AREHDTM ORDER BY AREHDTM.ARE_NO');
INSERT INTO ZZDEPEND VALUES ('UID02206A', 'Txt_VARIABLE_BPN_NAME01', 'Txt_AREHDTM_CUS_CODE'),
	('UID02206A', 'Txt_AREHDTM_XCHG_RATE', 'Txt_AREHDTM_CCY_CODE');

INSERT INTO ZZTOOLBAR VALUES
	('BASIC', 'BASIC', 'FIRST', 1, 'btn_FIRST', 'RETRIEVE:FIRST', 'VIEW', 'VIEW', ''),
	('BASIC', 'BASIC', 'PREV', 2, 'btn_PREV', 'RETRIEVE:PREV', 'VIEW', 'VIEW', ''),
	('BASIC', 'BASIC', 'NEXT', 3, 'btn_NEXT', 'RETRIEVE:NEXT', 'VIEW', 'VIEW', ''),
	('BASIC', 'BASIC', 'LAST', 4, 'btn_LAST', 'RETRIEVE:LAST', 'VIEW', 'VIEW', ''),
	('BASIC', 'BASIC', 'ADD', 5, 'btn_ADD', 'DEFAULT', 'ADDNEW', 'VIEW', ''),
	('BASIC', 'BASIC', 'EDIT', 6, 'btn_EDIT', 'RETRIEVE', 'UPDATE', 'VIEW', 'Verified'),
	('BASIC', 'BASIC', 'DELETE', 7, 'btn_DELETE', 'DELETE', 'VIEW', 'VIEW', 'Verified'),
	('BASIC', 'BASIC', 'SAVE_ADD', 8, 'btn_SAVE', 'ADDNEW', 'VIEW', 'ADDNEW', ''),
	('BASIC', 'BASIC', 'SAVE_UPD', 9, 'btn_SAVE', 'UPDATE', 'VIEW', 'UPDATE', ''),
	('BASIC', 'BASIC', 'CANCEL', 10, 'btn_CANCEL', 'RETRIEVE:CANCEL', 'VIEW', 'ADDNEW,UPDATE', '');

INSERT INTO ZZCAPTION VALUES
	('', 'lbl_Date_Column_Title', 'yyyy-mm-dd'),
	('UID02206A', 'lbl_UID02206A', 'Receivable receipt'),
	('UID02206A', 'lbl_ZZLOOKUP_ANY_COLUMN', 'Any column'),
	('UID02206A', 'lbl_ARE_NO', 'Receipt no.'),
	('UID02206A', 'lbl_COMP_CODE', 'Company'),
	('UID02206A', 'lbl_ODTP_STATUS', 'Status'),
	('UID02206A', 'lbl_ODTP_CODE', 'Document type'),
	('UID02206A', 'lbl_CCY_CODE', 'Currency'),
	('UID02206A', 'lbl_XCHG_RATE', 'Exchange rate'),
	('UID02206A', 'lbl_BPN_CODE', 'Customer'),
	('UID02206A', 'lbl_CUS_CODE', 'Customer'),
	('UID02206A', 'lbl_BPN_NAME01', 'Customer name'),
	('UID02206A', 'lbl_CHQ_NO', 'Cheque no.'),
	('UID02206A', 'lbl_TRANS_DATE', 'Transaction date'),
	('UID02206A', 'lbl_EFFECT_DATE', 'Effective date'),
	('UID02206A', 'lbl_DEPOSIT_BIT', 'Deposited'),
	('UID02206A', 'lbl_ARE_ODTP_RMKS', 'Remarks'),
	('UID02206A', 'lbl_ARE_DR_AMT', 'Debit'),
	('UID02206A', 'lbl_ARE_CR_AMT', 'Credit'),
	('UID02206A', 'lbl_DIFF_DET_AMT', 'Difference'),
	('UID02206A', 'lbl_USECURITY_CODE1', 'Security code 1'),
	('UID02206A', 'lbl_USECURITY_CODE2', 'Security code 2'),
	('UID02206A', 'lbl_USECURITY_CODE3', 'Security code 3'),
	('UID02206A', 'lbl_USECURITY_CODE4', 'Security code 4'),
	('UID02206A', 'lbl_USECURITY_CODE5', 'Security code 5'),
	('UID02206A', 'lbl_USECURITY_CODE6', 'Security code 6'),
	('UID02206A', 'lbl_USECURITY_RIGHT', 'Security right'),
	('UID02206A', 'lbl_USTAGE_CODE', 'Stage'),
	('UID02206A', 'lbl_UZADD_DATE', 'Added on'),
	('UID02206A', 'lbl_UZADD_USER', 'Added by'),
	('UID02206A', 'lbl_UZCHG_DATE', 'Changed on'),
	('UID02206A', 'lbl_UZCHG_USER', 'Changed by'),
	('UID02206A', 'lbl_UXDIR_CODE', 'Folder'),
	('UID02206A', 'lbl_XUID_CODE', 'Screen'),
	('', 'btn_FIRST', 'First'),
	('', 'btn_PREV', 'Prev'),
	('', 'btn_NEXT', 'Next'),
	('', 'btn_LAST', 'Last'),
	('', 'btn_ADD', 'Add'),
	('', 'btn_EDIT', 'Edit'),
	('', 'btn_DELETE', 'Delete'),
	('', 'btn_SAVE', 'Save'),
	('', 'btn_CANCEL', 'Cancel'),
	('', 'btn_LOOKUP', 'Lookup'),
	('', 'DataMiss', 'must be filled in'),
	('', 'DataNotFd', 'was not found'),
	('', 'DataExist', 'exists already'),
	('', 'DataEOF', 'is the last record'),
	('', 'DataBOF', 'is the first record'),
	('', 'DataBlank', 'has no records'),
	('', 'NotAccessRight', 'may not be opened by this user'),
	('', 'NotAddnewRight', 'may not be added to by this user'),
	('', 'NotUpdateRight', 'may not be changed by this user'),
	('', 'NotDeleteRight', 'may not be deleted from by this user'),
	('', 'StatusPosted', 'is posted and may not be changed or deleted');
