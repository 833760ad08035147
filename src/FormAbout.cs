/*
 * Shows a borderless about box with the version string passed in. The constructor lays out the
 * controls and fills in the version. It then paints a background bitmap once, filled with the back
 * colour and framed by a one-pixel black border, and centres the form on the primary screen.
 * OnPaint only copies that bitmap, and Dispose releases it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace StarFinance
{
	public class FormAbout : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Drawing.Bitmap bmpScreen;

		private System.Windows.Forms.Label lblWeb;
		private System.Windows.Forms.Label lblComp;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Label lblVersionNum;

		/// <summary>
		/// Constructor de FormAbout
		/// </summary>
		/// <param name="strVersion">Versión de la aplicación</param>
		public FormAbout(string strVersion)
		{
			//
			// Necesario para admitir el Diseñador de Windows Forms
			//
			InitializeComponent();
			this.lblVersionNum.Text = strVersion;
			customInitializeComponent();
		}

		/// <summary>
		/// Must run after InitializeComponent, because the bitmap and the position use the size it
		/// sets. Example: on a 240×320 screen, a 168×136 form goes to (36, 57), which is 35 pixels
		/// above centre.
		/// </summary>
		private void customInitializeComponent()
		{
			// <BitmapTransparency>
			// Creates a Bitmap of the form, uses that for drawing and applies the bitmap as a background of the mainform
			this.bmpScreen = new System.Drawing.Bitmap(this.Width, this.Height);
			System.Drawing.Pen blackPen = new System.Drawing.Pen(System.Drawing.Color.Black);
			Graphics g = Graphics.FromImage(bmpScreen);
			g.Clear(this.BackColor);
			g.DrawRectangle(blackPen,0,0,this.Width-1,this.Height-1);
			g.Dispose();
			blackPen.Dispose();
			// </BitmapTransparency>

			System.Drawing.Rectangle screenRectangle = Screen.PrimaryScreen.Bounds;
			this.Location = new Point((screenRectangle.Width - this.Width) / 2, (screenRectangle.Height - this.Height) / 2 - 35);
		}

		// <PaintINeed>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			// Transparency - Bitmap drawing
			e.Graphics.DrawImage(bmpScreen, 0,0);
		}
		// </PaintINeed>

		// <CleanUp>
		/// <summary>
		/// Limpiar los recursos que se estén utilizando.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && bmpScreen != null)
				bmpScreen.Dispose();
			base.Dispose( disposing );
		}
		// </CleanUp>

		// <WindowsFormDesigner>
		
		#region Código generado por el Diseñador de Windows Forms
		/// <summary>
		/// Método necesario para admitir el Diseñador. No se puede modificar
		/// el contenido del método con el editor de código.
		/// </summary>
		private void InitializeComponent() {
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.lblWeb = new System.Windows.Forms.Label();
			this.lblComp = new System.Windows.Forms.Label();
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblVersionNum = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			// 
			// lblWeb
			// 
			this.lblWeb.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
			this.lblWeb.ForeColor = System.Drawing.Color.Black;
			this.lblWeb.Location = new System.Drawing.Point(5, 80);
			this.lblWeb.Size = new System.Drawing.Size(159, 20);
			this.lblWeb.Text = "http://www.melmelia.example";
			this.lblWeb.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblComp
			// 
			this.lblComp.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
			this.lblComp.ForeColor = System.Drawing.Color.Black;
			this.lblComp.Location = new System.Drawing.Point(12, 64);
			this.lblComp.Size = new System.Drawing.Size(144, 20);
			this.lblComp.Text = "Powered by Melmelia©";
			this.lblComp.TextAlign = System.Drawing.ContentAlignment.TopCenter;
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
			// lblVersion
			// 
			this.lblVersion.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
			this.lblVersion.ForeColor = System.Drawing.Color.Black;
			this.lblVersion.Location = new System.Drawing.Point(8, 32);
			this.lblVersion.Size = new System.Drawing.Size(64, 20);
			this.lblVersion.Text = "Version:";
			this.lblVersion.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblVersionNum
			// 
			this.lblVersionNum.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular);
			this.lblVersionNum.Location = new System.Drawing.Point(72, 32);
			this.lblVersionNum.Size = new System.Drawing.Size(88, 20);
			// 
			// btnClose
			// 
			this.btnClose.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnClose.Location = new System.Drawing.Point(60, 112);
			this.btnClose.Size = new System.Drawing.Size(48, 20);
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// FormAbout
			// 
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.BackColor = System.Drawing.Color.LightSkyBlue;
			this.ClientSize = new System.Drawing.Size(168, 136);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.lblVersionNum);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.lblWeb);
			this.Controls.Add(this.lblComp);
			this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.Location = new System.Drawing.Point(30, 50);
			this.Menu = this.mainMenu;
			this.Text = "StarFinance";
		}

		private void menuItemClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		#endregion

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		// </WindowsFormDesigner>

	}
}
