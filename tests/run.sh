#!/usr/bin/env bash
# Builds and starts the site, loads the test's own invoices and checks the page over HTTP.
cd "$(dirname "$0")/.."
RUN=${RUN:-/var/tmp/ejinvoice}
WEB_PORT=${WEB_PORT:-8080}
dotnet build -nologo -v q || exit 1
# the server runs in Thai time, ahead of UTC
TZ=Asia/Bangkok bash start.sh || exit 1
mariadb -S "$RUN/db.sock" pos <tests/rows.sql || exit 1
passed=0
failed=0

# check NAME QUERY PATTERN...: the page for the query must show every pattern
check() {
    local name=$1 page
    page=$(curl -s "http://127.0.0.1:$WEB_PORT/src/EjInvoiceFull.aspx?$2")
    shift 2
    for want in "$@"; do
        if ! grep -qE -- "$want" <<<"$page"; then
            echo "FAIL $name: no $want"
            failed=$((failed + 1))
            return
        fi
    done
    echo "ok $name"
    passed=$((passed + 1))
}

check "Thai copy of a full tax invoice" "tranID=1&comid=901&fulltaxID=11" \
    "รายงานใบเสร็จย้อนหลัง" "<th>FullTaxReceiptNo</th><td>FT-0011</td>" "<th>ReceiptNo</th><td>R-0001</td>" \
    "<th>CompanyName</th><td>ร้านทดสอบ</td>" \
    "<th>CompanyAddress1</th><td>1 Rama IV Khlong Toei Bangkok กรุงเทพฯ 10110</td>" \
    "<th>CompanyTaxID</th><td>0105550000011</td>" "<th>CompanyRegisterID</th><td>REG-1</td>" \
    "<th>FullTaxProductLevelName</th><td>Retail</td>" "<th>MemberCode</th><td>M-7</td>" \
    "<th>InvoiceName</th><td>Somchai</td>" \
    "<th>InvoiceAddress1</th><td>9 Sukhumvit Watthana Bangkok กรุงเทพฯ 10110</td>" \
    "<th>InvoiceNote</th><td>Note 1</td>" "<th>Tax7</th><td>X</td>" "<th>Tax0</th><td> </td>" \
    "<th>InvoiceDate</th><td>15 [^<]+ 2569</td>" "<th>TextCopy</th><td>สำเนา</td>" \
    "<th>SubTotal</th><td>100.00</td>" "<th>TotalDiscount</th><td>5.00</td>" \
    "<th>TotalPriceExcludeVAT</th><td>88.79</td>" "<th>TransactionVAT</th><td>6.21</td>" \
    "<th>GrandTotalPrice</th><td>95.00</td>" "<th>GrandTotalPriceText</th><td>เก้าสิบห้าบาทถ้วน</td>" \
    "<th>FullTaxStatus</th><td></td>" "<td>11</td><td>901</td><td>1</td><td>กาแฟ</td><td>2.00</td><td>40.00</td><td>80.00</td>" \
    "<td>11</td><td>901</td><td>2</td><td>Cake</td>" "<script type=\"text/javascript\"></script>"
check "no VAT percent, no totals, cancelled" "tranID=2&comid=901&fulltaxID=12" \
    "<th>Tax7</th><td> </td>" "<th>Tax0</th><td> </td>" "<th>SubTotal</th><td>0</td>" \
    "<th>TotalDiscount</th><td>0</td>" "<th>TotalPriceExcludeVAT</th><td>0</td>" \
    "<th>TransactionVAT</th><td>0</td>" "<th>GrandTotalPrice</th><td>0</td>" "<th>FullTaxStatus</th><td>ยกเลิก</td>"
check "VAT percent 0" "tranID=3&comid=901&fulltaxID=13" "<th>Tax0</th><td>X</td>" "<th>Tax7</th><td> </td>"
check "an invoice that is not there" "tranID=1&comid=901&fulltaxID=12" \
    "alert\('ไม่พบข้อมูลที่ต้องการค้นหา กรุณาลองใหม่อีกครั้ง'\);window.close\(\);"
echo "$passed passed, $failed failed"
[ $failed = 0 ]
