/*
 * Prints the abnormality report that is open in the detail panel as a WPF FlowDocument on the
 * printer the user picks. OnPrint reads the panel's display values and the fields of its Data
 * model and passes each label and value to AddPrintRow, which appends one bordered two-cell row to
 * a single table. The page is sized to the dialog's printable area before pagination, so the table
 * fills the page width.
 */
using SYDENOR.SmartSPC.Models;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SYDENOR.SmartSPC.Views
{
    public partial class AbnormalityReportViewModel
    {
        /// <summary>
        /// Prints the report shown in the detail panel as a two-column table of names and values,
        /// filter codes first. Nothing is printed while no row has been opened or when the print
        /// dialog is cancelled.
        /// </summary>
        private void OnPrint(object obj)
        {
            // Data is checked before the dialog opens, so a click with no report open never shows
            // the print dialog.
            AbnormalityModel data = AbnormalityDetail.Data;
            if (data == null) return;

            PrintDialog dialog = new PrintDialog();
            // ShowDialog returns a nullable bool, and both false and null abort, so only a
            // confirmed dialog prints.
            if (dialog.ShowDialog() != true) return;

            FlowDocument document = new FlowDocument();
            // Matching the page to the chosen printer's printable area lets the paginator break
            // pages to fit it; setting ColumnWidth to the full width stops FlowDocument from
            // splitting the page into several narrow columns, which it does by default.
            document.PageWidth   = dialog.PrintableAreaWidth;
            document.PageHeight  = dialog.PrintableAreaHeight;
            document.ColumnWidth = dialog.PrintableAreaWidth;
            // 48 device-independent units is half an inch at 96 units per inch, applied inside the
            // printable area.
            document.PagePadding = new Thickness(48);
            document.FontSize    = 12;
            document.Blocks.Add(new Paragraph(new Run("이상현황 레포트")) { FontSize = 20, FontWeight = FontWeights.Bold });

            // CellSpacing 0 makes neighbouring cell borders touch. The star widths split the width
            // 1:3, so on a page 624 units wide after padding the label column gets 156 and the
            // value column 468.
            Table table = new Table() { CellSpacing = 0 };
            table.Columns.Add(new TableColumn() { Width = new GridLength(1, GridUnitType.Star) });
            table.Columns.Add(new TableColumn() { Width = new GridLength(3, GridUnitType.Star) });
            TableRowGroup rows = new TableRowGroup();
            table.RowGroups.Add(rows);

            // The first twelve rows take the detail panel's own display properties, and the rest
            // take the raw Data fields, printed in this fixed order.
            AddPrintRow(rows, "제품", AbnormalityDetail.Product);
            AddPrintRow(rows, "관리항목", AbnormalityDetail.Management);
            AddPrintRow(rows, "설비", AbnormalityDetail.Facility);
            AddPrintRow(rows, "고객사", AbnormalityDetail.Customer);
            AddPrintRow(rows, "공장", AbnormalityDetail.Factories);
            AddPrintRow(rows, "라인", AbnormalityDetail.Line);
            AddPrintRow(rows, "공정", AbnormalityDetail.Process);
            AddPrintRow(rows, "모델", AbnormalityDetail.Model);
            AddPrintRow(rows, "제품코드", AbnormalityDetail.Item);
            AddPrintRow(rows, "형태", AbnormalityDetail.Shapes);
            AddPrintRow(rows, "규격", AbnormalityDetail.DefaultValue);
            AddPrintRow(rows, "Lot 단위", AbnormalityDetail.LotUnit);

            AddPrintRow(rows, "품목명", data.itm_nm);
            AddPrintRow(rows, "관리항목 코드", data.cont_seq);
            AddPrintRow(rows, "검사일자", data.chk_date);
            AddPrintRow(rows, "발생일자", data.res_date);
            AddPrintRow(rows, "발생구분", data.res_type);
            AddPrintRow(rows, "Risk level", data.r_lvl);
            AddPrintRow(rows, "심각도", data.s_lvl);
            AddPrintRow(rows, "RPN", data.rpn);
            AddPrintRow(rows, "부적합내용", data.memo1);
            AddPrintRow(rows, "Car번호", data.car_no);
            AddPrintRow(rows, "개선팀", data.team1);
            AddPrintRow(rows, "누가", data.who);
            AddPrintRow(rows, "모델", data.wht);
            AddPrintRow(rows, "시간", data.whn);
            AddPrintRow(rows, "장소", data.whr);
            AddPrintRow(rows, "불량현상", data.d_why);
            AddPrintRow(rows, "수량", data.how1);
            AddPrintRow(rows, "빈도", data.how2);
            AddPrintRow(rows, "봉쇄조치", data.memo2);
            AddPrintRow(rows, "1 Why", data.why1);
            AddPrintRow(rows, "2 Why", data.why2);
            AddPrintRow(rows, "3 Why", data.why3);
            AddPrintRow(rows, "4 Why", data.why4);
            AddPrintRow(rows, "5 Why", data.why5);
            AddPrintRow(rows, "조치내용", data.memo3);
            AddPrintRow(rows, "부서", data.team2);
            AddPrintRow(rows, "담당", data.person1);
            AddPrintRow(rows, "완료일", data.end_date);
            AddPrintRow(rows, "적용일", data.cmd_date);
            AddPrintRow(rows, "문서 재발여부", data.memo4);
            AddPrintRow(rows, "완료여부", data.is_end1);
            AddPrintRow(rows, "검증자", data.person2);
            AddPrintRow(rows, "검증일자", data.prb_date);
            AddPrintRow(rows, "표준명", data.std_nm);
            AddPrintRow(rows, "적용여부", data.is_cmd);
            AddPrintRow(rows, "문서번호", data.doc_no);
            AddPrintRow(rows, "완료여부 2", data.is_end2);
            AddPrintRow(rows, "상태", data.stat);

            // The table is added after the title paragraph, so it prints below the title.
            document.Blocks.Add(table);
            // FlowDocument implements IDocumentPaginatorSource explicitly, so the cast is needed
            // to reach DocumentPaginator. The second argument is the job description shown in the
            // print queue.
            dialog.PrintDocument(((IDocumentPaginatorSource)document).DocumentPaginator, "이상현황 레포트");
        }

        /// <summary>
        /// The value is typed object, so strings, numbers and dates all print through ToString. A
        /// null value gives an empty cell rather than dropping the row, so every label always
        /// appears.
        /// </summary>
        private static void AddPrintRow(TableRowGroup rows, string name, object value)
        {
            TableRow row = new TableRow();
            // Both cells get the same gray half-unit border and padding, so the table prints as a
            // grid.
            row.Cells.Add(new TableCell(new Paragraph(new Run(name)) { FontWeight = FontWeights.Bold }) { BorderBrush = System.Windows.Media.Brushes.Gray, BorderThickness = new Thickness(0.5), Padding = new Thickness(4, 2, 4, 2) });
            row.Cells.Add(new TableCell(new Paragraph(new Run(value == null ? "" : value.ToString()))) { BorderBrush = System.Windows.Media.Brushes.Gray, BorderThickness = new Thickness(0.5), Padding = new Thickness(4, 2, 4, 2) });
            rows.Rows.Add(row);
        }
    }
}
