-- The plug-in's own tables in the ERP company database.
-- ELOGOBANKING_VOUCHERTYPE: the slip type chosen on the summary screen for a bank transaction.
CREATE TABLE ELOGOBANKING_VOUCHERTYPE (
    UniqueId NVARCHAR(100) NOT NULL PRIMARY KEY,
    VoucherType INT NOT NULL
);

-- ELOGOBANKING_VOUCHERNUMBERMAP: the cheques and notes paid by a bank transaction.
CREATE TABLE ELOGOBANKING_VOUCHERNUMBERMAP (
    BankMWUniqueId NVARCHAR(100) NOT NULL,
    ErpUniqueId NVARCHAR(50) NOT NULL,
    VoucherType INT NOT NULL,
    VoucherTypeDetail INT NOT NULL
);
