-- The test's own invoices: 1 is a full copy dated at midnight, 2 has no VAT percent, no totals and is cancelled, 3 has VAT 0.
DELETE FROM eprintreceipttransactiondetail WHERE ComputerID = 901;
DELETE FROM orderfulltaxinvoicelink WHERE ComputerID = 901;
DELETE FROM eprintfulltaxinvoicedetail WHERE FullTaxInvoiceComputerID = 901;
DELETE FROM EPrintFullTaxInvoiceOrderDetail WHERE FullTaxInvoiceComputerID = 901;
INSERT INTO eprintreceipttransactiondetail VALUES (1, 901), (2, 901), (3, 901);
INSERT INTO orderfulltaxinvoicelink VALUES (1, 901, 11, 901), (2, 901, 12, 901), (3, 901, 13, 901);
INSERT INTO eprintfulltaxinvoicedetail VALUES
    (11, 901, 'FT-0011', 'R-0001', 'ร้านทดสอบ', '1 Rama IV', 'Khlong Toei', 'Bangkok', 'กรุงเทพฯ', '10110', '0105550000011',
     'REG-1', 'Retail', 'M-7', 'Somchai', '9 Sukhumvit', 'Watthana', 'Bangkok', 'กรุงเทพฯ', '10110', 'Note 1',
     7, '2026-01-15 00:00:00', 100, 5, 88.79, 6.21, 95, 'เก้าสิบห้าบาทถ้วน', 1),
    (12, 901, 'FT-0012', 'R-0002', 'Shop', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '',
     NULL, '2026-02-01 12:00:00', NULL, NULL, NULL, NULL, NULL, '', 5),
    (13, 901, 'FT-0013', 'R-0003', 'Shop', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '',
     0, '2026-02-01 12:00:00', 10, 0, 10, 0, 10, '', 1);
INSERT INTO EPrintFullTaxInvoiceOrderDetail VALUES (11, 901, 1, 'กาแฟ', 2, 40, 80), (11, 901, 2, 'Cake', 1, 20, 20);
