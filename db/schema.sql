-- The tables that the invoice-copy page reads.
CREATE TABLE IF NOT EXISTS eprintreceipttransactiondetail (
    TransactionID INT NOT NULL,
    ComputerID INT NOT NULL,
    PRIMARY KEY (TransactionID, ComputerID)
);

CREATE TABLE IF NOT EXISTS orderfulltaxinvoicelink (
    TransactionID INT NOT NULL,
    ComputerID INT NOT NULL,
    FullTaxInvoiceID INT NOT NULL,
    FullTaxInvoiceComputerID INT NOT NULL,
    PRIMARY KEY (TransactionID, ComputerID, FullTaxInvoiceID, FullTaxInvoiceComputerID)
);

CREATE TABLE IF NOT EXISTS eprintfulltaxinvoicedetail (
    FullTaxInvoiceID INT NOT NULL,
    FullTaxInvoiceComputerID INT NOT NULL,
    FullTaxReceiptNo VARCHAR(50),
    ReceiptNo VARCHAR(50),
    CompanyName VARCHAR(255),
    CompanyAddress1 VARCHAR(255),
    CompanyAddress2 VARCHAR(255),
    CompanyCity VARCHAR(100),
    CompanyProvinceName VARCHAR(100),
    CompanyZipCode VARCHAR(10),
    CompanyTaxID VARCHAR(20),
    CompanyRegisterID VARCHAR(20),
    FullTaxProductLevelName VARCHAR(100),
    MemberCode VARCHAR(50),
    InvoiceName VARCHAR(255),
    InvoiceAddress1 VARCHAR(255),
    InvoiceAddress2 VARCHAR(255),
    InvoiceCity VARCHAR(100),
    InvoiceProvinceName VARCHAR(100),
    InvoiceZipCode VARCHAR(10),
    InvoiceNote VARCHAR(255),
    FullTaxVATPercent DECIMAL(5,2),
    InvoiceDate DATETIME,
    SubTotal DECIMAL(18,2),
    TotalDiscount DECIMAL(18,2),
    TotalPriceExcludeVAT DECIMAL(18,2),
    TransactionVAT DECIMAL(18,2),
    GrandTotalPrice DECIMAL(18,2),
    GrandTotalPriceText VARCHAR(255),
    FullTaxStatus INT,
    PRIMARY KEY (FullTaxInvoiceID, FullTaxInvoiceComputerID)
);

CREATE TABLE IF NOT EXISTS EPrintFullTaxInvoiceOrderDetail (
    FullTaxInvoiceID INT NOT NULL,
    FullTaxInvoiceComputerID INT NOT NULL,
    OrderDetailID INT NOT NULL,
    ProductName VARCHAR(255),
    Amount DECIMAL(18,2),
    PricePerUnit DECIMAL(18,2),
    TotalPrice DECIMAL(18,2),
    PRIMARY KEY (FullTaxInvoiceID, FullTaxInvoiceComputerID, OrderDetailID)
);
