/*
 * Writes one account's operations to a file as an HTML page, a spreadsheet XML workbook or a
 * semicolon-separated CSV. The three writers take the same arguments: a type constant, a path, an
 * account name, a list of hashtables keyed Date, Description, Value and Category, and a totals
 * hashtable. Each one creates or overwrites the file, writes a header, then walks the list in
 * order and keeps or drops each row by the sign of Value and the type. It closes the writer and
 * then the stream. The class keeps no state, so calls can come in any order.
 */
using System;
using System.IO;
using System.Collections;
using System.Security;

namespace StarFinance
{
	/// <summary>
	/// Exports the operations of an account to HTML, spreadsheet XML and CSV files.
	/// </summary>
	public class UtilExport
	{
		/// <summary>
		/// Row filters: COMPLETE keeps every row, INCOMES keeps rows with Value &gt;= 0 and
		/// EXPENSES keeps rows with Value &lt; 0. Any other number writes no data rows.
		/// </summary>
		public const int COMPLETE = 0;
		public const int INCOMES  = 1;
		public const int EXPENSES = 2;

		#region -- Constructor -- 
		public UtilExport()
		{
		}
		#endregion

		/// <summary>
		/// Each data row is escaped and coloured by sign: red text for expenses, black for incomes.
		/// A three-cell footer then shows totals taken from hsTotal, not summed from the rows.
		/// hsTotal must hold boxed decimals under "Expense" and "Income" for the chosen type;
		/// unboxing any other type throws InvalidCastException.
		/// </summary>
		public void writeHTML(int intType, String strFileName, String strAccount, ArrayList arData, Hashtable hsTotal)
		{
			// FileMode.Create replaces an existing file of the same name. The path is trimmed
			// first, so leading or trailing spaces never end up in the file name.
			FileStream     fsAux = new FileStream( strFileName.Trim(),FileMode.Create);
			StreamWriter swAux = new StreamWriter( fsAux );

			//<html>
			swAux.Write("<html>\n<head>\n<title>StarFinance</title>\n</head>\n<body bgcolor='#FFFFFF'>");

			//<table> - Account name
			swAux.Write("\n<table width='500' height='18' border='1' align='center' cellpadding='0' cellspacing='0' bordercolor='#0000CC'>");
			// SecurityElement.Escape turns <, >, &, quotes and apostrophes into entities, so an
			// account name such as "A&B" cannot break the markup.
			swAux.Write("\n<tr>\n<td width='100%' bgcolor='#0000CC'>\n<div align='center'><strong><font color='#FFFFFF' size='1' face='Verdana, Arial, Helvetica, sans-serif'>Account: " + SecurityElement.Escape(strAccount) + "</font></strong></div>\n</td>\n</tr>\n</table>");

			//<table> - Step column
			swAux.Write("\n<table width='500' border='1' align='center' cellpadding='2' cellspacing='0' bordercolor='#000000'>\n<tr bordercolor='#333333' bgcolor='#FFCC99'>\n<td width='10%'><p align='center'><strong><font color='#000000' face='Verdana, Arial, Helvetica,sans-serif' size='1'>Date</font></strong></p></td>\n<td width='40%'><p align='center'><strong><font color='#000000' face='Verdana, Arial, Helvetica,sans-serif' size='1'>Description</font></strong></p></td>\n<td width='20%'><p align='center'><strong><font color='#000000' face='Verdana, Arial, Helvetica,sans-serif' size='1'>Value</font></strong></p></td>\n<td width='30%'><p align='center'><strong><font color='#000000' face='Verdana, Arial, Helvetica,sans-serif' size='1'>Category</font></strong></font></p></td>\n</tr>");

			//<table> - Content of the fields selected
			Hashtable hsAux;
			for(int i=0; i<arData.Count; i++)
			{	
				hsAux = (Hashtable) arData[i];
				// Convert.ToDecimal accepts any boxed numeric Value. The sign alone picks the
				// branch: -12.50 gives a red expense row, while 0 and 30 give income rows. The two
				// tests are exclusive, so a row is written at most once.
				decimal d = System.Convert.ToDecimal(hsAux["Value"]);
				
				//Expenses
				if (d < 0)
					if (intType==COMPLETE || intType==EXPENSES)
					{
						swAux.Write("<tr bordercolor='#333333' bgcolor='#FFFFCC'>\n<td><div align='right'><font color='#FF0000' size='1' face='Arial, Helvetica, sans-serif'>"+SecurityElement.Escape(hsAux["Date"].ToString())+"</font></div></td>\n<td><div align='right'><font color='#FF0000' size='1' face='Arial, Helvetica, sans-serif'>"+SecurityElement.Escape(hsAux["Description"].ToString())+"</font></div></td>");
						swAux.Write("\n<td><div align='right'><font color='#FF0000' size='1' face='Arial, Helvetica, sans-serif'>"+UtilI18N.formatValueToCurLocation(d)+"</font></div></td>");
						swAux.Write("\n<td><div align='right'><font color='#FF0000' size='1' face='Arial, Helvetica, sans-serif'>"+SecurityElement.Escape(hsAux["Category"].ToString())+"</font></div></td>\n</tr>");
					}
			
				//Incomes
				if (d >= 0)
					if (intType==COMPLETE || intType==INCOMES)
					{
						swAux.Write("<tr bordercolor='#333333' bgcolor='#FFFFCC'>\n<td><div align='right'><font color='#000000' size='1' face='Arial, Helvetica, sans-serif'>"+SecurityElement.Escape(hsAux["Date"].ToString())+"</font></div></td>\n<td><div align='right'><font color='#000000' size='1' face='Arial, Helvetica, sans-serif'>"+SecurityElement.Escape(hsAux["Description"].ToString())+"</font></div></td>");
						swAux.Write("\n<td><div align='right'><font color='#000000' size='1' face='Arial, Helvetica, sans-serif'>"+UtilI18N.formatValueToCurLocation(d)+"</font></div></td>");
						swAux.Write("\n<td><div align='right'><font color='#000000' size='1' face='Arial, Helvetica, sans-serif'>"+SecurityElement.Escape(hsAux["Category"].ToString())+"</font></div></td>\n</tr>");
					}

			}

			// Totals the chosen type does not cover stay 0. The balance is a plain sum, so it
			// equals income minus expense only when "Expense" is stored negative: Income 100 and
			// Expense -40 give 60.
			decimal dIncomes  = 0;
			decimal dExpenses = 0;
			decimal dBalance  = 0;

			if (intType==COMPLETE || intType==EXPENSES)
				dExpenses = (decimal) hsTotal["Expense"];
			if (intType==COMPLETE || intType==INCOMES)
				dIncomes = (decimal) hsTotal["Income"];

			dBalance = dIncomes + dExpenses;

			//Total
			swAux.Write("\n</table>\n<table width='500' height='18' border='0' align='center' cellpadding='2' cellspacing='0' bordercolor='#000000'>\n<tr bordercolor='#000000'>\n<td width='33%' bordercolor='#000000' bgcolor='#0000CC'>\n<p align='center'><strong><font color='#FFFFFF' size='1' face='Verdana, Arial, Helvetica, sans-serif'>");

			//Incomes
			if (intType==COMPLETE || intType==INCOMES)
				swAux.Write("\n&nbsp;Incomes:<br>"+UtilI18N.formatValueToCurLocation(dIncomes)+"</font></strong></td>");
			else
				swAux.Write("\n&nbsp</font></strong></td>");


			// The footer always has three cells. A total the type does not cover gets an empty
			// cell, so the table keeps its layout.
			swAux.Write("\n<td width='33%' bordercolor='#000000' bgcolor='#0000CC'>\n<p align='center'><strong><font color='#FFFFFF' size='1' face='Verdana, Arial, Helvetica, sans-serif'>");

			//Expenses
			if (intType==COMPLETE || intType==EXPENSES)
				swAux.Write("\n&nbsp;Expenses:<br>"+UtilI18N.formatValueToCurLocation(dExpenses)+"</font></strong></td>");
			else
				swAux.Write("\n&nbsp</font></strong></td>");

			// Only COMPLETE shows a balance, because with one total left at 0 the sum would just
			// repeat the other cell.
			swAux.Write("\n<td width='34%' bordercolor='#000000' bgcolor='#0000CC'>\n<p align='center'><strong><font color='#FFFFFF' size='1' face='Verdana, Arial, Helvetica, sans-serif'>");
			
			//Balance
			if (intType==COMPLETE)
				swAux.Write("\n&nbsp;Balance:<br>"+UtilI18N.formatValueToCurLocation(dBalance)+"</font></strong></td>");
			else
				swAux.Write("\n&nbsp</font></strong></td>");

			swAux.Write("</tr>\n</table>\n<p align='center'><font color='#000000' size='1' face='Verdana, Arial, Helvetica, sans-serif'><strong>Powered by <a href='http://www.melmelia.example'>Melmelia - StarFinance</a></strong></font></p>\n</body></html>");

			// The writer is closed first so its buffered text is flushed to the stream before the
			// stream is closed.
			swAux.Close();
			fsAux.Close();
		}

		/// <summary>
		/// Produces SpreadsheetML with one worksheet of four columns. Expense rows use style s34
		/// (red font) and income rows use style s30 (blue fill), and the header row uses s22
		/// (bold).
		/// </summary>
		public void writeXML(int intType, String strFileName, String strAccount, ArrayList arData, Hashtable hsTotal)
		{
			FileStream     fsAux = new FileStream( strFileName.Trim(),FileMode.Create);
			StreamWriter swAux = new StreamWriter( fsAux );

			//xml
			swAux.Write("<?xml version='1.0'?>\n<Workbook xmlns='urn:schemas-microsoft-com:office:spreadsheet'\n xmlns:o='urn:schemas-microsoft-com:office:office'\n xmlns:x='urn:schemas-microsoft-com:office:excel'\n xmlns:ss='urn:schemas-microsoft-com:office:spreadsheet'\n xmlns:html='http://www.w3.org/TR/REC-html40'>\n <DocumentProperties xmlns='urn:schemas-microsoft-com:office:office'>\n<Author>StarFinance</Author>\n<Version>10.2625</Version>\n</DocumentProperties>\n<OfficeDocumentSettings xmlns='urn:schemas-microsoft-com:office:office'>\n<DownloadComponents/>\n</OfficeDocumentSettings>\n<ExcelWorkbook xmlns='urn:schemas-microsoft-com:office:excel'>\n<ProtectStructure>False</ProtectStructure>\n<ProtectWindows>False</ProtectWindows>\n</ExcelWorkbook>\n<Styles>\n<Style ss:ID='Default' ss:Name='Normal'>\n<Alignment ss:Vertical='Bottom'/>\n<Borders/>\n<Font/>\n<Interior/>\n<NumberFormat/>\n<Protection/>\n</Style>\n");
			// ExpandedColumnCount='4' must match the four cells written in every row, the header
			// included.
			swAux.Write("<Style ss:ID='s22'>\n<Alignment ss:Horizontal='Center' ss:Vertical='Bottom'/>\n<Font x:Family='Swiss' ss:Bold='1'/>\n</Style>\n<Style ss:ID='s30'>\n<Alignment ss:Horizontal='Center' ss:Vertical='Bottom'/>\n<Font/>\n<NumberFormat ss:Format='Short Date'/>\n<Interior ss:Color='#99CCFF' ss:Pattern='Solid'/>\n</Style>\n<Style ss:ID='s34'>\n<Alignment ss:Horizontal='Center' ss:Vertical='Bottom'/>\n<Font ss:Color='#FF0000'/>\n<NumberFormat ss:Format='Short Date'/>\n<Interior/>\n</Style>\n</Styles>\n<Worksheet ss:Name='PersonalFinance'>\n<Table ss:ExpandedColumnCount='4' x:FullColumns='1'\nx:FullRows='1'>\n<Column ss:AutoFitWidth='0' ss:Width='90'/>\n<Column ss:AutoFitWidth='0' ss:Width='130.5'/>\n<Column ss:AutoFitWidth='0' ss:Width='67.5'/>\n<Column ss:AutoFitWidth='0' ss:Width='81.75'/>\n<Row>\n\t<Cell ss:StyleID='s22'><Data ss:Type='String'>Date</Data></Cell>\n\t<Cell ss:StyleID='s22'><Data ss:Type='String'>Description</Data></Cell>\n\t<Cell ss:StyleID='s22'><Data ss:Type='String'>Value</Data></Cell>\n\t<Cell ss:StyleID='s22'><Data ss:Type='String'>Category</Data></Cell>\n</Row>\n");

			//<col>
			Hashtable hsAux;
			for(int i=0; i<arData.Count; i++)
			{	
				hsAux = (Hashtable) arData[i];
				decimal d = System.Convert.ToDecimal(hsAux["Value"]);
				// The Date text is parsed back to a DateTime by UtilI18N.getDate and reformatted
				// by getDateYMD, because the cell is declared ss:Type='DateTime'. The parse has to
				// accept whatever text the Date entry holds, or this line fails.
				DateTime dt = UtilI18N.getDate(hsAux["Date"].ToString());
				String strDate = UtilI18N.getDateYMD(dt);
				// Description and category are XML-escaped once, before the branch, and reused by
				// both row styles. The formatted Value is written as a String cell, so the
				// spreadsheet holds it as text, not as a number.
				String strDesc = SecurityElement.Escape(hsAux["Description"].ToString());
				String strCat = SecurityElement.Escape(hsAux["Category"].ToString());

				//Expenses
				if (d < 0)
					if (intType==COMPLETE || intType==EXPENSES)
					{
						swAux.Write("<Row>\n\t<Cell ss:StyleID='s34'><Data ss:Type='DateTime'>"+strDate+"</Data></Cell>\n\t<Cell ss:StyleID='s34'><Data ss:Type='String'>"+strDesc+"</Data></Cell>\n\t<Cell ss:StyleID='s34'><Data ss:Type='String'>"+UtilI18N.formatValueToCurLocation(d)+"</Data></Cell>\n\t<Cell ss:StyleID='s34'><Data ss:Type='String'>"+strCat+"</Data></Cell>\n</Row>\n");
					}
			
				//Incomes
				if (d >= 0)
					if (intType==COMPLETE || intType==INCOMES)
					{
						swAux.Write("<Row>\n\t<Cell ss:StyleID='s30'><Data ss:Type='DateTime'>"+strDate+"</Data></Cell>\n\t<Cell ss:StyleID='s30'><Data ss:Type='String'>"+strDesc+"</Data></Cell>\n\t<Cell ss:StyleID='s30'><Data ss:Type='String'>"+UtilI18N.formatValueToCurLocation(d)+"</Data></Cell>\n\t<Cell ss:StyleID='s30'><Data ss:Type='String'>"+strCat+"</Data></Cell>\n</Row>\n");
					}

			}

			//</col>
			swAux.Write("</Table>\n</Worksheet>\n</Workbook>\n");

			swAux.Close();
			fsAux.Close();
		}

		/// <summary>
		/// Writes a header line and then one line per kept row, with ';' between fields.
		/// Description and Category go through csvField. Date and the formatted Value are written
		/// as they come.
		/// </summary>
		public void writeCSV(int intType, String strFileName, String strAccount, ArrayList arData, Hashtable hsTotal)
		{
			FileStream     fsAux = new FileStream( strFileName.Trim(),FileMode.Create);
			StreamWriter swAux = new StreamWriter( fsAux );

			//col name
			swAux.WriteLine("Date;Description;Value;Category");

			//<col>
			Hashtable hsAux;
			for(int i=0; i<arData.Count; i++)
			{	
				hsAux = (Hashtable) arData[i];
				decimal d = System.Convert.ToDecimal(hsAux["Value"]);
				
				//Expenses
				if (d < 0)
					if (intType==COMPLETE || intType==EXPENSES)
					{
						swAux.WriteLine(hsAux["Date"].ToString()+";"+csvField(hsAux["Description"].ToString())+";"+UtilI18N.formatValueToCurLocation(d)+";"+csvField(hsAux["Category"].ToString()));
					}
			
				//Incomes
				if (d >= 0)
					if (intType==COMPLETE || intType==INCOMES)
					{
						swAux.WriteLine(hsAux["Date"].ToString()+";"+csvField(hsAux["Description"].ToString())+";"+UtilI18N.formatValueToCurLocation(d)+";"+csvField(hsAux["Category"].ToString()));
					}

			}

			swAux.Close();
			fsAux.Close();
		}

		/// <summary>
		/// A CSV field as it is: quoted, with its quotes doubled, when it holds the separator, a
		/// quote or a line break.
		/// </summary>
		private static String csvField(String strField)
		{
			// Example: Food stays Food. Rent; May becomes "Rent; May". He said "hi" becomes "He
			// said ""hi""". The input comes from ToString, so it is not null here.
			if (strField.IndexOfAny(new char[] {';', '"', '\r', '\n'}) < 0)
				return strField;
			return "\"" + strField.Replace("\"", "\"\"") + "\"";
		}
	}
}
