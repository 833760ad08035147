/*
 * Borderless dialog that shows the demo-limit message it is given, painted from a bitmap with a
 * black border, until Close is pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace StarFinance
{
	/// <summary>
	/// Dialog shown when a demo limit (DemoControl) refuses an account or an operation.
	/// </summary>
	public class FormDemo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Drawing.Bitmap bmpScreen;

		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Button btnClose;

		/// <param name="strMessage">The limit that was reached</param>
		public FormDemo(string strMessage)
		{
			InitializeComponent();
			// The label exists only after InitializeComponent, and the bitmap is sized after the
			// form's size is set there.
			this.lblMessage.Text = strMessage;
			customInitializeComponent();
		}

		/// <summary>
		/// Draws the border into a bitmap of the form's size and centres the form, as FormAbout
		/// does.
		/// </summary>
		private void customInitializeComponent()
		{
			this.bmpScreen = new System.Drawing.Bitmap(this.Width, this.Height);
			System.Drawing.Pen blackPen = new System.Drawing.Pen(System.Drawing.Color.Black);
			Graphics g = Graphics.FromImage(bmpScreen);
			g.Clear(this.BackColor);
			g.DrawRectangle(blackPen,0,0,this.Width-1,this.Height-1);
			g.Dispose();
			blackPen.Dispose();

			System.Drawing.Rectangle screenRectangle = Screen.PrimaryScreen.Bounds;
			this.Location = new Point((screenRectangle.Width - this.Width) / 2, (screenRectangle.Height - this.Height) / 2 - 35);
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			// Paints the cached border bitmap, which is drawn once rather than on each paint.
			e.Graphics.DrawImage(bmpScreen, 0,0);
		}

		protected override void Dispose( bool disposing )
		{
			// The bitmap belongs to this form, so it is freed here.
			if (disposing && bmpScreen != null)
				bmpScreen.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent() {
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblMessage = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
			this.lblTitle.ForeColor = System.Drawing.Color.Black;
			this.lblTitle.Location = new System.Drawing.Point(16, 8);
			this.lblTitle.Size = new System.Drawing.Size(136, 20);
			this.lblTitle.Text = "StarFinance";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblMessage
			// 
			this.lblMessage.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblMessage.Location = new System.Drawing.Point(8, 32);
			this.lblMessage.Size = new System.Drawing.Size(152, 72);
			this.lblMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// btnClose
			// 
			this.btnClose.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnClose.Location = new System.Drawing.Point(60, 112);
			this.btnClose.Size = new System.Drawing.Size(48, 20);
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// FormDemo
			// 
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.BackColor = System.Drawing.Color.LightSkyBlue;
			this.ClientSize = new System.Drawing.Size(168, 136);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.lblTitle);
			this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.Menu = this.mainMenu;
			this.Text = "StarFinance";
		}
		#endregion

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
