/*
 * Writes an account's transactions to an HTML report file: a title bar with the account name, a
 * four-column table with one row per transaction, a totals bar and a footer. The single write
 * method sends each piece in page order through one StreamWriter. The transaction table opened
 * before the loop is closed only after the last row, and the file is complete only once the writer
 * is closed at the end.
 */
using System;
using System.Collections;
using System.IO;

namespace StarFinance
{
	public class UtilHtml
	{
		public UtilHtml()
		{
		}
		/// <summary>
		/// Each element of arData must be a Hashtable with Date, Description, Value and Category
		/// entries. Value must hold a boxed decimal, because the unboxing cast throws on any other
		/// type or on null. arTotal needs at least two elements: index 1 is printed as incomes and
		/// index 0 as expenses.
		/// </summary>
		public void write(string strFileName, string strAccount, ArrayList arData, decimal[] arTotal) {

			FileStream fs = null;
			StreamWriter sw = null;
			// FileMode.Create replaces any existing file at the trimmed path or creates a new one.
			fs = new FileStream(strFileName.Trim(), FileMode.Create);
			sw = new StreamWriter(fs);
			
			sw.Write("<html>\n"+
					"<head>\n"+
					"<title>Star Finance 1.0</title>\n"+
					"</head>"+
					"\n<body bgcolor='#FFFFE8'>");

			sw.Write("\n<table width='400' height='18' border='1' align='center' cellpadding='0' cellspacing='0' bordercolor='#CC0000'>");
			sw.Write("\n<tr>"+
					"\n<td width='100%' bgcolor='#CC0000'>"+
					"\n<div align='center'><strong><font color='#FFFFFF' size='1' face='Verdana, Arial, Helvetica, sans-serif'>"+
					"Account: "+strAccount+
					"</font></strong></div>"+
					"\n</td>"+
					"\n</tr>"+
					"\n</table>");

			sw.Write("\n<table width='400' border='1' align='center' cellpadding='2' cellspacing='0' bordercolor='#000000'>"+
					"\n<tr bordercolor='#333333' bgcolor='#00CCFF'>"+
					"\n<td width='10%'><p align='center'><strong><font color='#000000' face='Verdana, Arial, Helvetica,sans-serif' size='1'>Date</font></strong></p></td>"+
					"\n<td width='43%'><p align='center'><strong><font color='#000000' face='Verdana, Arial, Helvetica,sans-serif' size='1'>Description</font></strong></p></td>"+
					"\n<td width='17%'><p align='center'><strong><font color='#000000' face='Verdana, Arial, Helvetica,sans-serif' size='1'>Value</font></strong></p></td>"+
					"\n<td width='30%'><p align='center'><strong><font color='#000000' face='Verdana, Arial, Helvetica,sans-serif' size='1'>Category</font></strong></font></p></td>"+
					"\n</tr>");
			
			Hashtable htTran;
			decimal value;

			// An empty list yields only the header row, followed directly by the totals.
			for (int i = 0; i < arData.Count; i++) {
				htTran = (Hashtable) arData[i];
				value = (decimal) htTran["Value"];
				// Only strictly negative values get red text: -12.50 prints red, while 0 or 12.50
				// prints black. Both branches otherwise build the same cells, with the value
				// formatted by decimal.ToString under the current culture.
				if (value < 0)
				{
					sw.Write("<tr bordercolor='#333333' bgcolor='#FFFFCC'>"+
								"\n<td><div align='right'><font color='#FF0000' size='1' face='Arial, Helvetica, sans-serif'>"+htTran["Date"].ToString()+"</font></div></td>"+
								"\n<td><div align='right'><font color='#FF0000' size='1' face='Arial, Helvetica, sans-serif'>"+htTran["Description"].ToString()+"</font></div></td>");
					sw.Write("\n<td><div align='right'><font color='#FF0000' size='1' face='Arial, Helvetica, sans-serif'>"+value.ToString()+"</font></div></td>");
					sw.Write("\n<td><div align='right'><font color='#FF0000' size='1' face='Arial, Helvetica, sans-serif'>"+htTran["Category"].ToString()+"</font></div></td>"+
									"\n</tr>");
				}
				else
				{
					sw.Write("<tr bordercolor='#333333' bgcolor='#FFFFCC'>"+
							"\n<td><div align='right'><font color='#000000' size='1' face='Arial, Helvetica, sans-serif'>"+htTran["Date"].ToString()+"</font></div></td>"+
							"\n<td><div align='right'><font color='#000000' size='1' face='Arial, Helvetica, sans-serif'>"+htTran["Description"].ToString()+"</font></div></td>");
					sw.Write("\n<td><div align='right'><font color='#000000' size='1' face='Arial, Helvetica, sans-serif'>"+value.ToString()+"</font></div></td>");
					sw.Write("\n<td><div align='right'><font color='#000000' size='1' face='Arial, Helvetica, sans-serif'>"+htTran["Category"].ToString()+"</font></div></td>"+
									"\n</tr>");
				}
			}
			
			// Closes the transaction table before opening a separate two-cell table for the
			// totals.
			sw.Write("\n</table>"+
					
					"\n<table width='400' height='18' border='0' align='center' cellpadding='2' cellspacing='0' bordercolor='#000000'>"+
					"\n<tr bordercolor='#000000'>"+
					"\n<td width='50%' bordercolor='#000000' bgcolor='#CC0000'>"+
					"<strong><font color='#FFFFFF' size='1' face='Verdana, Arial, Helvetica, sans-serif'>&nbsp;&nbsp;"+
					"Total Incomes: "+arTotal[1]+
					"</font></strong>"+
					"</td>"+
					"\n<td width='50%' bgcolor='#CC0000'>"+
					"<p align='right'><strong><font color='#FFFFFF' size='1' face='Verdana, Arial, Helvetica, sans-serif'>"+
					"Total Expenses: "+arTotal[0]+
					"&nbsp;&nbsp;</font></strong></p>"+
					"</td>\n</tr>\n</table>");
			
			sw.Write("\n<p align='center'><font color='#000000' size='1' face='Verdana, Arial, Helvetica, sans-serif'><strong>"+
					"Powered by <a href='http://www.MelmeLia.example/starfin'>MelmeLia - Star Finance 1.0b</a>"+
					"</strong></font></p>");

			sw.Write("\n</body></html>");
			// Closing the writer flushes its buffered text to the file; without it the report
			// could end partway through.
			sw.Close();
			fs.Close();
		}
	}
}
