/*
 * Shows license status for a licensing object and lets the user paste or load license text,
 * validate it and copy a key, all inside one modal Windows Forms dialog. Four content panels take
 * turns filling the form. ShowPanel hides all of them, refills the chosen one through its matching
 * populate method, and rebuilds the usage bars in the left side panel through TestSelection. The
 * Load handler builds the panel array that ShowPanel walks, so panel switching works only after
 * the form has loaded. ShowLicenseDialog is the entry point: it may skip the dialog, and otherwise
 * turns the close result and the provider's state into a true or false answer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;

namespace Quasalia.Controls.SciChart.Wpf
{
	/// <summary>
	/// Dialog for entering and validating a license.
	/// </summary>
	internal class GroupType : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel identity;
		private System.Windows.Forms.Button typeKey;
		private System.Windows.Forms.Button origin;
		internal System.Windows.Forms.Button originX;
		private System.Windows.Forms.Label serializerInstance;
		private System.Windows.Forms.Label deserializerInstance;
		private System.Windows.Forms.Label codeschemeInstance;
		private System.Windows.Forms.Label randomInstance;
		private System.Windows.Forms.Panel cardinality;
		private System.Windows.Forms.Panel viewState;
		private System.Windows.Forms.Button childSerial;
		private System.Windows.Forms.Button overriddenType;
		private System.Windows.Forms.Button warningEventArgs;
		private System.Windows.Forms.Button openFile;
		private System.Windows.Forms.TextBox itemCategory;
		private System.Windows.Forms.Label exceptionMessage;
		private System.Windows.Forms.Label assemblyName;
		private System.Windows.Forms.Panel viewBox;
		private System.Windows.Forms.Label dataStream;
		private System.Windows.Forms.Label argumentSpec;
		internal System.Windows.Forms.Button checkFlag;
		private System.Windows.Forms.Label fqn;
		private System.Windows.Forms.Button numberChecked;
		private System.Windows.Forms.Button copyright;
		private System.Windows.Forms.Panel keySignature;
		private System.Windows.Forms.Label outputString;
		private System.Windows.Forms.Button fileMask;
		private System.Windows.Forms.Button getType;
		private System.Windows.Forms.TextBox colorKey;
		/// <summary>
		/// Backs ProductTitle; it is spliced into the panel messages and used as the window caption
		/// on load.
		/// </summary>
		private string username;
		/// <summary>
		/// Backs Mode; when it is firstFont the dialog opens on the status panel and
		/// ShowLicenseDialog may skip showing, otherwise it opens on the license entry panel.
		/// </summary>
		private MemoryProvider prodopt;
		/// <summary>
		/// Backs ShowKeyButton; decides whether fileMask, the button leading to the key panel, is
		/// visible.
		/// </summary>
		private bool owner;
		/// <summary>
		/// Backs PurchaseUrl; the origin button opens it through the shell.
		/// </summary>
		private string machine;
		/// <summary>
		/// Backs IsTrial; it widens the accepted flag set and enables the expiry bar.
		/// </summary>
		internal bool pid;
		/// <summary>
		/// The provider being shown; a successful validation replaces it with a new instance.
		/// </summary>
		internal DriveProvider identityResult;
		/// <summary>
		/// The four switchable panels; assigned only in the Load handler.
		/// </summary>
		private System.Windows.Forms.Panel[] skew;
		private bool bundle;

		internal GroupType()
		{
			components = null;
			prodopt = MemoryProvider.firstFont;
			owner = false;
			machine = PageScope.CopyBuilder(618582);
			pid = false;
			bundle = false;
			InitializeComponent();
		}

		public GroupType(DriveProvider identityResult) : this()
		{
			// Every populate method dereferences this provider, so the dialog needs a non-null one
			// before it loads.
			this.identityResult = identityResult;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// originX and checkFlag carry DialogResult.OK, so clicking either one ends the modal
		/// dialog with OK.
		/// </summary>
		private void InitializeComponent()
		{
			this.identity = new System.Windows.Forms.Panel();
			this.typeKey = new System.Windows.Forms.Button();
			this.origin = new System.Windows.Forms.Button();
			this.originX = new System.Windows.Forms.Button();
			this.serializerInstance = new System.Windows.Forms.Label();
			this.keySignature = new System.Windows.Forms.Panel();
			this.copyright = new System.Windows.Forms.Button();
			this.argumentSpec = new System.Windows.Forms.Label();
			this.cardinality = new System.Windows.Forms.Panel();
			this.codeschemeInstance = new System.Windows.Forms.Label();
			this.deserializerInstance = new System.Windows.Forms.Label();
			this.numberChecked = new System.Windows.Forms.Button();
			this.fqn = new System.Windows.Forms.Label();
			this.viewState = new System.Windows.Forms.Panel();
			this.checkFlag = new System.Windows.Forms.Button();
			this.childSerial = new System.Windows.Forms.Button();
			this.overriddenType = new System.Windows.Forms.Button();
			this.warningEventArgs = new System.Windows.Forms.Button();
			this.openFile = new System.Windows.Forms.Button();
			this.itemCategory = new System.Windows.Forms.TextBox();
			this.exceptionMessage = new System.Windows.Forms.Label();
			this.assemblyName = new System.Windows.Forms.Label();
			this.randomInstance = new System.Windows.Forms.Label();
			this.viewBox = new System.Windows.Forms.Panel();
			this.fileMask = new System.Windows.Forms.Button();
			this.dataStream = new System.Windows.Forms.Label();
			this.outputString = new System.Windows.Forms.Label();
			this.getType = new System.Windows.Forms.Button();
			this.colorKey = new System.Windows.Forms.TextBox();
			this.keySignature.SuspendLayout();
			this.cardinality.SuspendLayout();
			this.viewState.SuspendLayout();
			this.viewBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// identity
			// 
			this.identity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.identity.Dock = System.Windows.Forms.DockStyle.Left;
			this.identity.Location = new System.Drawing.Point(0, 0);
			this.identity.Name = PageScope.CopyBuilder(614316);
			this.identity.Size = new System.Drawing.Size(196, 466);
			this.identity.TabIndex = 3;
			// 
			// typeKey
			// 
			this.typeKey.Location = new System.Drawing.Point(19, 178);
			this.typeKey.Name = PageScope.CopyBuilder(614347);
			this.typeKey.Size = new System.Drawing.Size(150, 29);
			this.typeKey.TabIndex = 1;
			this.typeKey.Text = PageScope.CopyBuilder(614378);
			this.typeKey.Click += new System.EventHandler(this.ShowLicenseEntry);
			// 
			// origin
			// 
			this.origin.Location = new System.Drawing.Point(19, 265);
			this.origin.Name = PageScope.CopyBuilder(614411);
			this.origin.Size = new System.Drawing.Size(150, 29);
			this.origin.TabIndex = 2;
			this.origin.Text = PageScope.CopyBuilder(614434);
			this.origin.Click += new System.EventHandler(this.OpenComponent);
			// 
			// originX
			// 
			this.originX.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.originX.Location = new System.Drawing.Point(19, 99);
			this.originX.Name = PageScope.CopyBuilder(614457);
			this.originX.Size = new System.Drawing.Size(150, 29);
			this.originX.TabIndex = 0;
			this.originX.Text = PageScope.CopyBuilder(614488);
			// 
			// serializerInstance
			// 
			this.serializerInstance.Font = new System.Drawing.Font(PageScope.CopyBuilder(614527), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.serializerInstance.Location = new System.Drawing.Point(15, 10);
			this.serializerInstance.Name = PageScope.CopyBuilder(614568);
			this.serializerInstance.Size = new System.Drawing.Size(414, 36);
			this.serializerInstance.TabIndex = 2;
			this.serializerInstance.Text = PageScope.CopyBuilder(614591);
			// 
			// keySignature
			// 
			this.keySignature.Controls.Add(this.serializerInstance);
			this.keySignature.Controls.Add(this.deserializerInstance);
			this.keySignature.Controls.Add(this.typeKey);
			this.keySignature.Controls.Add(this.codeschemeInstance);
			this.keySignature.Controls.Add(this.outputString);
			this.keySignature.Controls.Add(this.copyright);
			this.keySignature.Controls.Add(this.origin);
			this.keySignature.Controls.Add(this.argumentSpec);
			this.keySignature.Controls.Add(this.originX);
			this.keySignature.Location = new System.Drawing.Point(230, 27);
			this.keySignature.Name = PageScope.CopyBuilder(614807);
			this.keySignature.Size = new System.Drawing.Size(446, 390);
			this.keySignature.TabIndex = 5;
			// 
			// copyright
			// 
			this.copyright.Location = new System.Drawing.Point(19, 344);
			this.copyright.Name = PageScope.CopyBuilder(614865);
			this.copyright.Size = new System.Drawing.Size(150, 29);
			this.copyright.TabIndex = 3;
			this.copyright.Text = PageScope.CopyBuilder(614894);
			this.copyright.Click += new System.EventHandler(this.ResolveImage);
			// 
			// argumentSpec
			// 
			this.argumentSpec.Location = new System.Drawing.Point(15, 133);
			this.argumentSpec.Name = PageScope.CopyBuilder(614610);
			this.argumentSpec.Size = new System.Drawing.Size(411, 39);
			this.argumentSpec.TabIndex = 4;
			this.argumentSpec.Text = PageScope.CopyBuilder(614641);
			this.argumentSpec.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// cardinality
			// 
			this.cardinality.Controls.Add(this.fileMask);
			this.cardinality.Controls.Add(this.assemblyName);
			this.cardinality.Controls.Add(this.numberChecked);
			this.cardinality.Controls.Add(this.warningEventArgs);
			this.cardinality.Controls.Add(this.getType);
			this.cardinality.Controls.Add(this.openFile);
			this.cardinality.Controls.Add(this.itemCategory);
			this.cardinality.Controls.Add(this.fqn);
			this.cardinality.Location = new System.Drawing.Point(203, 157);
			this.cardinality.Name = PageScope.CopyBuilder(614919);
			this.cardinality.Size = new System.Drawing.Size(446, 389);
			this.cardinality.TabIndex = 7;
			// 
			// codeschemeInstance
			// 
			this.codeschemeInstance.Location = new System.Drawing.Point(15, 299);
			this.codeschemeInstance.Name = PageScope.CopyBuilder(614850);
			this.codeschemeInstance.Size = new System.Drawing.Size(411, 42);
			this.codeschemeInstance.TabIndex = 4;
			this.codeschemeInstance.Text = PageScope.CopyBuilder(614641);
			this.codeschemeInstance.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// deserializerInstance
			// 
			this.deserializerInstance.Location = new System.Drawing.Point(15, 55);
			this.deserializerInstance.Name = PageScope.CopyBuilder(614713);
			this.deserializerInstance.Size = new System.Drawing.Size(414, 41);
			this.deserializerInstance.TabIndex = 4;
			this.deserializerInstance.Text = PageScope.CopyBuilder(614744);
			this.deserializerInstance.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// numberChecked
			// 
			this.numberChecked.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.numberChecked.Location = new System.Drawing.Point(287, 350);
			this.numberChecked.Name = PageScope.CopyBuilder(615096);
			this.numberChecked.Size = new System.Drawing.Size(148, 27);
			this.numberChecked.TabIndex = 5;
			this.numberChecked.Text = PageScope.CopyBuilder(615139);
			this.numberChecked.Click += new System.EventHandler(this.TestSelection);
			// 
			// fqn
			// 
			this.fqn.Location = new System.Drawing.Point(12, 8);
			this.fqn.Name = PageScope.CopyBuilder(615379);
			this.fqn.Size = new System.Drawing.Size(429, 29);
			this.fqn.TabIndex = 4;
			this.fqn.Text = PageScope.CopyBuilder(615398);
			// 
			// viewState
			// 
			this.viewState.Controls.Add(this.checkFlag);
			this.viewState.Controls.Add(this.dataStream);
			this.viewState.Controls.Add(this.randomInstance);
			this.viewState.Location = new System.Drawing.Point(214, 117);
			this.viewState.Name = PageScope.CopyBuilder(615425);
			this.viewState.Size = new System.Drawing.Size(464, 299);
			this.viewState.TabIndex = 8;
			// 
			// checkFlag
			// 
			this.checkFlag.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.checkFlag.Location = new System.Drawing.Point(22, 50);
			this.checkFlag.Name = PageScope.CopyBuilder(615454);
			this.checkFlag.Size = new System.Drawing.Size(150, 29);
			this.checkFlag.TabIndex = 5;
			this.checkFlag.Text = PageScope.CopyBuilder(615485);
			this.checkFlag.Click += new System.EventHandler(this.PublishStub);
			// 
			// childSerial
			// 
			this.childSerial.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.childSerial.Location = new System.Drawing.Point(289, 341);
			this.childSerial.Name = PageScope.CopyBuilder(615646);
			this.childSerial.Size = new System.Drawing.Size(148, 27);
			this.childSerial.TabIndex = 6;
			this.childSerial.Text = PageScope.CopyBuilder(615139);
			this.childSerial.Click += new System.EventHandler(this.InsertDeployment);
			// 
			// overriddenType
			// 
			this.overriddenType.Location = new System.Drawing.Point(8, 97);
			this.overriddenType.Name = PageScope.CopyBuilder(615703);
			this.overriddenType.Size = new System.Drawing.Size(160, 28);
			this.overriddenType.TabIndex = 2;
			this.overriddenType.Text = PageScope.CopyBuilder(615738);
			this.overriddenType.Click += new System.EventHandler(this.AllocateToolbox);
			// 
			// warningEventArgs
			// 
			this.warningEventArgs.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.warningEventArgs.Location = new System.Drawing.Point(11, 197);
			this.warningEventArgs.Name = PageScope.CopyBuilder(615154);
			this.warningEventArgs.Size = new System.Drawing.Size(149, 29);
			this.warningEventArgs.TabIndex = 3;
			this.warningEventArgs.Text = PageScope.CopyBuilder(615173);
			this.warningEventArgs.Click += new System.EventHandler(this.ResolveGroup);
			// 
			// itemCategory
			// 
			this.itemCategory.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.itemCategory.Location = new System.Drawing.Point(10, 79);
			this.itemCategory.Multiline = true;
			this.itemCategory.Name = PageScope.CopyBuilder(615350);
			this.itemCategory.Size = new System.Drawing.Size(421, 112);
			this.itemCategory.TabIndex = 2;
			// 
			// exceptionMessage
			// 
			this.exceptionMessage.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.exceptionMessage.Location = new System.Drawing.Point(6, 15);
			this.exceptionMessage.Name = PageScope.CopyBuilder(615800);
			this.exceptionMessage.Size = new System.Drawing.Size(431, 51);
			this.exceptionMessage.TabIndex = 0;
			this.exceptionMessage.Text = PageScope.CopyBuilder(615841);
			// 
			// assemblyName
			// 
			this.assemblyName.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.assemblyName.ForeColor = System.Drawing.Color.Red;
			this.assemblyName.Location = new System.Drawing.Point(12, 229);
			this.assemblyName.Name = PageScope.CopyBuilder(615034);
			this.assemblyName.Size = new System.Drawing.Size(423, 90);
			this.assemblyName.TabIndex = 10;
			this.assemblyName.Text = PageScope.CopyBuilder(615083);
			// 
			// randomInstance
			// 
			this.randomInstance.Font = new System.Drawing.Font(PageScope.CopyBuilder(614527), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.randomInstance.Location = new System.Drawing.Point(19, 11);
			this.randomInstance.Name = PageScope.CopyBuilder(615552);
			this.randomInstance.Size = new System.Drawing.Size(411, 36);
			this.randomInstance.TabIndex = 3;
			this.randomInstance.Text = PageScope.CopyBuilder(614591);
			this.randomInstance.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// viewBox
			// 
			this.viewBox.Controls.Add(this.childSerial);
			this.viewBox.Controls.Add(this.overriddenType);
			this.viewBox.Controls.Add(this.colorKey);
			this.viewBox.Controls.Add(this.exceptionMessage);
			this.viewBox.Location = new System.Drawing.Point(295, 10);
			this.viewBox.Name = PageScope.CopyBuilder(615605);
			this.viewBox.Size = new System.Drawing.Size(448, 379);
			this.viewBox.TabIndex = 9;
			// 
			// fileMask
			// 
			this.fileMask.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
			this.fileMask.Location = new System.Drawing.Point(273, 196);
			this.fileMask.Name = PageScope.CopyBuilder(614950);
			this.fileMask.Size = new System.Drawing.Size(158, 30);
			this.fileMask.TabIndex = 13;
			this.fileMask.Text = PageScope.CopyBuilder(614991);
			this.fileMask.Click += new System.EventHandler(this.AttachXmlFile);
			// 
			// dataStream
			// 
			this.dataStream.Location = new System.Drawing.Point(19, 90);
			this.dataStream.Name = PageScope.CopyBuilder(615512);
			this.dataStream.Size = new System.Drawing.Size(409, 190);
			this.dataStream.TabIndex = 4;
			this.dataStream.Text = PageScope.CopyBuilder(615539);
			// 
			// outputString
			// 
			this.outputString.Location = new System.Drawing.Point(15, 220);
			this.outputString.Name = PageScope.CopyBuilder(614692);
			this.outputString.Size = new System.Drawing.Size(411, 42);
			this.outputString.TabIndex = 4;
			this.outputString.Text = PageScope.CopyBuilder(614641);
			this.outputString.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// getType
			// 
			this.getType.Location = new System.Drawing.Point(13, 40);
			this.getType.Name = PageScope.CopyBuilder(615200);
			this.getType.Size = new System.Drawing.Size(156, 33);
			this.getType.TabIndex = 1;
			this.getType.Text = PageScope.CopyBuilder(615243);
			this.getType.Click += new System.EventHandler(this.ShowOptions);
			// 
			// openFile
			// 
			this.openFile.Location = new System.Drawing.Point(175, 40);
			this.openFile.Name = PageScope.CopyBuilder(615284);
			this.openFile.Size = new System.Drawing.Size(132, 33);
			this.openFile.TabIndex = 0;
			this.openFile.Text = PageScope.CopyBuilder(615315);
			this.openFile.Click += new System.EventHandler(this.BuildMenuItem);
			// 
			// colorKey
			// 
			this.colorKey.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.colorKey.Location = new System.Drawing.Point(7, 73);
			this.colorKey.Name = PageScope.CopyBuilder(615773);
			this.colorKey.ReadOnly = true;
			this.colorKey.Size = new System.Drawing.Size(428, 21);
			this.colorKey.TabIndex = 1;
			// 
			// GroupType
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(834, 466);
			this.Controls.Add(this.viewBox);
			this.Controls.Add(this.keySignature);
			this.Controls.Add(this.cardinality);
			this.Controls.Add(this.viewState);
			this.Controls.Add(this.identity);
			this.Font = new System.Drawing.Font(PageScope.CopyBuilder(8458), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = PageScope.CopyBuilder(616085);
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = PageScope.CopyBuilder(616126);
			this.TopMost = true;
			this.Load += new System.EventHandler(this.JoinControl);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.HandleClosing);
			this.keySignature.ResumeLayout(false);
			this.cardinality.ResumeLayout(false);
			this.cardinality.PerformLayout();
			this.viewState.ResumeLayout(false);
			this.viewBox.ResumeLayout(false);
			this.viewBox.PerformLayout();
			this.ResumeLayout(false);

		}
		public string ProductTitle
		{
			get { return username; }
			set { username = value; }
		}

		public MemoryProvider Mode 
		{
			get { return prodopt; }
			set { prodopt = value; }
		}

		public bool ShowKeyButton
		{
			get { return owner; }
			set { owner = value; }
		}

		public string PurchaseUrl
		{
			get { return machine; }
			set { machine = value; }
		}

		public bool IsTrial
		{
			get { return pid; }
			set { pid = value; }
		}

		private void ShowLicenseEntry(object sender, System.EventArgs e)
		{
			this.ShowPanel(cardinality);
		}


		private void ShowPanel(System.Windows.Forms.Panel target)
		{
			// The bars are rebuilt first so they reflect identityResult even after validation has
			// replaced it.
			TestSelection();
			
			// Every panel is hidden and undocked so only the target ends up filling the form.
			foreach (System.Windows.Forms.Panel panel in skew)
			{
				panel.Visible = false;
				panel.Dock = System.Windows.Forms.DockStyle.None;
			}
			if (target == keySignature)
			{
				BuildMenuItem();
			}
			else if (target == cardinality)
			{
				ShowOptions();
			}
			else if (target == viewState)
			{
				ResolveGroup();
			}
			else if (target == viewBox)
			{
				JoinControl();
			}
			target.Visible = true;
			target.Dock = System.Windows.Forms.DockStyle.Fill;
			
			PerformLayout();
		}


		/// <summary>
		/// Fills the key text box.
		/// </summary>
		private void JoinControl()
		{
			colorKey.Text = identityResult.RegisterControl();
		}

		/// <summary>
		/// Populates the message fields.
		/// </summary>
		private void BuildMenuItem()
		{
			serializerInstance.Text = PageScope.CopyBuilder(616141) + username + PageScope.CopyBuilder(582145); 
			argumentSpec.Text = PageScope.CopyBuilder(616192) + username + PageScope.CopyBuilder(616245); 
			outputString.Text = PageScope.CopyBuilder(616407) + username + PageScope.CopyBuilder(616432);
			codeschemeInstance.Text = PageScope.CopyBuilder(616509) + username + PageScope.CopyBuilder(616526); 

			// The license counts as failing when bkw is false, RegisterAction is true, or
			// DetachOptions has passed.
			if (!identityResult.bkw() || identityResult.RegisterAction() || DateTime.Now > identityResult.DetachOptions) 
			{
				// The flags the license may carry; trial mode also allows parentQuery.
				QueueSerializer prodopt = 
					QueueSerializer.sessionToken | QueueSerializer.colorEnabled | QueueSerializer.nextNode;
				
				if (pid) 
				{
					prodopt |= QueueSerializer.parentQuery;
				}

				// Masking keeps only the allowed bits, so any bit outside the set makes the two
				// values differ and the formatted flag message is shown.
				if (identityResult.OpenComponent != (identityResult.OpenComponent & prodopt)) 
				{
					deserializerInstance.Text = string.Format(PageScope.CopyBuilder(616607), identityResult.OpenComponent);
				} 
				else 
				{
					deserializerInstance.Text = PageScope.CopyBuilder(616981);
				}
				deserializerInstance.ForeColor = System.Drawing.Color.Red;
				// Disabling the OK button on this panel keeps the user from confirming a failing
				// license.
				originX.Enabled = false;
			}
			else
			{
				deserializerInstance.Text = PageScope.CopyBuilder(617335) + username + PageScope.CopyBuilder(617398);
			}
		}

		/// <summary>
		/// Display the options.
		/// </summary>
		private void ShowOptions()
		{
			fqn.Text = PageScope.CopyBuilder(617499) + username + PageScope.CopyBuilder(617546);
			// The red error label is reset each time the entry panel opens.
			assemblyName.Visible = false;
			fileMask.Visible = owner;
		}

		/// <summary>
		/// Populates the result panel.
		/// </summary>
		private void ResolveGroup()
		{
			randomInstance.Text = PageScope.CopyBuilder(617561) + username + PageScope.CopyBuilder(582145); 

			// The detail line appears only when the provider has a non-empty RegisterStream.
			if (!IsNullOrEmpty(identityResult.RegisterStream))
			{
				dataStream.Text = PageScope.CopyBuilder(617612) + identityResult.RegisterStream; 
				dataStream.Visible = true;
			}
			else
			{
 				dataStream.Visible = false;
			}
		}

		/// <summary>
		/// Populates the usage bars.
		/// </summary>
		private void TestSelection()
		{
			// The side panel is hidden when ReduceToolbox is null or empty, or when neither
			// SelectTreeNode nor trial-with-ConnectMemory holds.
			if (identityResult.ReduceToolbox == null ||
				identityResult.ReduceToolbox == string.Empty || 
				(!identityResult.SelectTreeNode() && !(pid && identityResult.ConnectMemory)))
			{
				identity.Visible = false;
				return;
			}

			identity.Visible = true;
			// Old bars are removed so repeated panel switches do not stack duplicates.
			identity.Controls.Clear();

			if (pid) 
			{
				if (identityResult.ConnectMemory) 
				{
					// Days are counted on whole dates and clamped at zero; an expiry ten days
					// ahead of today gives 10, and a past expiry gives 0.
					TimeSpan span = identityResult.DetachOptions.Date - DateTime.Now.Date; 
					int days = span.Days; 
					if (days < 0) 
					{ 
						days = 0; 
					}
					string text = string.Format(PageScope.CopyBuilder(617681), identityResult.DetachOptions.ToString(PageScope.CopyBuilder(7030)), days); 
					int lifetime = (identityResult.DetachOptions.Date - identityResult.ReduceToolbox.Date).Days; 
					if (lifetime < 0) 
					{ 
						lifetime = 0;
					}
					DiskOptions expiry = new DiskOptions(text, days, lifetime);  
					identity.Controls.Add(expiry);
					expiry.Dock = System.Windows.Forms.DockStyle.Top;
				}
			} 

			if (identityResult.DetachStub)
			{
				// A negative remainder clamps to 0, otherwise one is added: 30 and 29 show 2, 30
				// and 30 show 1, 30 and 31 show 0.
				int compilationsRemaining = identityResult.OpenDatabase - identityResult.ViewDisk;
				
				if (compilationsRemaining < 0) 
				{ 
					compilationsRemaining = 0; 
				}
				else
				{
					compilationsRemaining += 1;
				}

				string text = string.Format(PageScope.CopyBuilder(617768), compilationsRemaining, identityResult.OpenDatabase); 
				DiskOptions remaining = new DiskOptions(text, compilationsRemaining, (int)identityResult.OpenDatabase);  
				identity.Controls.Add(remaining);
				remaining.Dock = System.Windows.Forms.DockStyle.Top;
			}

			if (identityResult.UpdateOutline)
			{
				int runtimesRemaining = identityResult.BuildEmulator - identityResult.CloseFile;	
				
				if (runtimesRemaining < 0) 
				{ 
					runtimesRemaining = 0; 
				}
				else if (runtimesRemaining < identityResult.BuildEmulator) 
				{
					runtimesRemaining += 1;
				}

				string text = string.Format(PageScope.CopyBuilder(617821), runtimesRemaining, identityResult.BuildEmulator); 
				DiskOptions remaining = new DiskOptions(text, runtimesRemaining, (int)identityResult.BuildEmulator);  
				identity.Controls.Add(remaining);
				remaining.Dock = System.Windows.Forms.DockStyle.Top;
			}

			int controlsRemaining;
			string caption;
			DiskOptions bar;

			if (identityResult.OpenDatabase)
			{
				controlsRemaining = identityResult.SelectReference - identityResult.UpdateDeployment;
	
				if (controlsRemaining < 0) 
				{ 
					controlsRemaining = 0; 
				}
				else if (controlsRemaining < identityResult.SelectReference) 
				{
					controlsRemaining += 1;
				}

				caption = string.Format(PageScope.CopyBuilder(617900), controlsRemaining, identityResult.SelectReference); 
				bar = new DiskOptions(caption, controlsRemaining, (int)identityResult.SelectReference);  
				identity.Controls.Add(bar);
				bar.Dock = System.Windows.Forms.DockStyle.Top;
			}
		}

		private void JoinControl(object sender, System.EventArgs e)
		{
			// The client area is sized to the side panel plus one content panel, and that size
			// becomes the minimum.
			ClientSize = new System.Drawing.Size(identity.Width + keySignature.Width, keySignature.Height);
			MinimumSize = Size;
			skew = new System.Windows.Forms.Panel[] {cardinality, keySignature, viewState, viewBox};
			Text = username;

			if (prodopt == MemoryProvider.firstFont) 
			{
				ShowPanel(keySignature);
			} 
			else 
			{
				ShowPanel(cardinality);
			}
		}


		private void BuildMenuItem(object sender, System.EventArgs e)
		{
			// The whole selected file goes into the license box; cancelling the file dialog
			// changes nothing.
			OpenFileDialog dialog = new OpenFileDialog
				{Filter = PageScope.CopyBuilder(617953)};
            
			if (DialogResult.OK == dialog.ShowDialog(this))
			{
				using (StreamReader reader = File.OpenText(dialog.FileName))
				{
					itemCategory.Text = reader.ReadToEnd();
				}
			}
		}

		private void ShowOptions(object sender, System.EventArgs e)
		{
			IDataObject iData = Clipboard.GetDataObject();
			// The as cast yields null when the clipboard holds no text, which leaves the box
			// empty.
			itemCategory.Text = iData.GetData(DataFormats.Text, true) as string;
		}

		/// <summary>
		/// Validate and save the license text.
		/// </summary>
		private void ResolveGroup(object sender, System.EventArgs e)
		{
			try
			{
				if (IsNullOrEmpty(itemCategory.Text)) 
				{
					assemblyName.Text = PageScope.CopyBuilder(617992);
					assemblyName.Visible = true;
					return;
				}
				
 				if (!IsNullOrEmpty(itemCategory.Text))
				{
					assemblyName.Text = PageScope.CopyBuilder(618144); 
					// Pumping messages lets the progress text paint before validation blocks the
					// UI thread.
					Application.DoEvents();

					// A fresh provider of the same runtime type gets the current state copied
					// over, so identityResult stays untouched unless validation succeeds.
					DriveProvider newIdentity = Activator.CreateInstance(identityResult.GetType()) as DriveProvider;

					newIdentity.ReduceToolbox = identityResult.ReduceToolbox;
					newIdentity.CloseFile = identityResult.CloseFile;
					newIdentity.DetachOptions = identityResult.DetachOptions;
					newIdentity.ReduceToolbox = identityResult.ReduceToolbox;
					newIdentity.ClearToolbox = identityResult.ClearToolbox;
					newIdentity.BuildEmulator = identityResult.BuildEmulator;
					newIdentity.ViewDisk = identityResult.ViewDisk;

					RegistryInvoker hresult = newIdentity.ReduceToolbox(itemCategory.Text, string.Empty);

					// This result rejects the text outright and stops before any provider swap.
					if (hresult == RegistryInvoker.currentValues) 
					{
						assemblyName.Text = PageScope.CopyBuilder(618193); 
						assemblyName.Visible = true;
						return;
					}

					// This result stores the entered text as the new provider's license.
					if (hresult == RegistryInvoker.currentId)  
					{
						newIdentity.ReduceToolbox = itemCategory.Text;
					}

					// No flags means success: the old provider is released through CopyBuilder and
					// the new one takes its place.
					if (default(QueueSerializer) == newIdentity.OpenComponent) 
					{
						identityResult.CopyBuilder();
						identityResult = newIdentity;
					}
			
					// Any flags are listed, with the error message from ReduceToolbox appended
					// when it returns one.
					if (default(QueueSerializer) != newIdentity.OpenComponent) 
					{
						string text = PageScope.CopyBuilder(618351) + newIdentity.OpenComponent.ToString();
                
						System.Exception error = newIdentity.ReduceToolbox(newIdentity.OpenComponent);
						if (error != null) 
						{
							text += PageScope.CopyBuilder(618376) + error.Message;
						}

						assemblyName.Text = PageScope.CopyBuilder(618411) + text;
						assemblyName.Visible = true;
					} 
					else 
					{
						ShowPanel(viewState);
					}
				}
			}
			catch (System.Exception ex)
			{
				// Exceptions are shown in the red label rather than escaping the click handler.
				assemblyName.Text = ex.GetType().ToString() + PageScope.CopyBuilder(618575) + ex.Message;
				assemblyName.Visible = true;
			}
		}

		private void TestSelection(object sender, System.EventArgs e)
		{
			ShowPanel(keySignature);
		}

		private void PublishStub(object sender, System.EventArgs e)
		{
			Close();
		}

		private void ResolveImage(object sender, System.EventArgs e)
		{
  			// The flag must be set before Close, because Close raises HandleClosing synchronously.
  			bundle = true;
			Close();
		}

		private void OpenComponent(object sender, System.EventArgs e)
		{
			try
			{
				// A failed launch of PurchaseUrl is swallowed so the dialog stays usable.
				BuildMenuItem(machine);
			}
			catch
			{}
		}

		private void HandleClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!bundle)
			{
				DialogResult = System.Windows.Forms.DialogResult.OK;
 			}
		}

 		private void AttachXmlFile(object sender, System.EventArgs e)
		{
			ShowPanel(viewBox);
		}

		/// <summary>
		/// Copy to the clipboard.
		/// </summary>
		private void AllocateToolbox(object sender, System.EventArgs e)
		{
			// The key is placed on the clipboard as plain text.
			DataObject dataObject = new DataObject(DataFormats.Text, colorKey.Text);
			Clipboard.SetDataObject(dataObject);
		}

		/// <summary>
		/// Show options.
		/// </summary>
		private void InsertDeployment(object sender, System.EventArgs e)
		{
			ShowPanel(cardinality);
		}


		#region Utility methods
    
		internal static bool IsNullOrEmpty(System.Array value)
		{
			return value == null || value.Length == 0;
		}

		internal static bool IsNullOrEmpty(string value)
		{
			return value == null || value.Length == 0;
		}

		internal static void BuildMenuItem(string value)
		{
			// Launches the value through the shell with the given verb, maximized; launch failures
			// throw to the caller.
			Process.Start(new ProcessStartInfo(value, string.Empty) 
				{
					UseShellExecute = true, Verb = PageScope.CopyBuilder(613104), WindowStyle = ProcessWindowStyle.Maximized
				});
		}


		/// <summary>
		/// Call this method to display this dialog.
		/// </summary>
		internal bool ShowLicenseDialog()
		{
			// The original provider is kept here because validation may replace identityResult;
			// comparing the two later detects a new license.
			DriveProvider identity = identityResult;
	
			if (MemoryProvider.firstFont == Mode) 
			{
				// In firstFont mode the dialog is skipped and true is returned when neither
				// SelectTreeNode nor trial-with-ConnectMemory holds.
				if (!identity.SelectTreeNode() && !(pid && identity.ConnectMemory)) 
				{
					return true;
				}
			}

			ShowDialog();

			// Success needs a non-Cancel close, bkw true and RegisterAction false.
			if (DialogResult != System.Windows.Forms.DialogResult.Cancel && identityResult.bkw() && !identityResult.RegisterAction()) 
			{
				// A trial with ConnectMemory whose DetachOptions has passed still fails.
				if (!(pid && identityResult.ConnectMemory && DateTime.Now > identityResult.DetachOptions)) 
				{
					if (identity.ReduceToolbox != identityResult.ReduceToolbox) 
					{
						// A new license is copied into the original provider, and ChangeCondition
						// then runs on it.
						identity.ReduceToolbox(identityResult);

						identity.ChangeCondition();
					}

					return true;
				}
			}

			// On every failing path blm runs unless RegisterAction is true, and false is returned.
			if (!identity.RegisterAction())
			{
				identity.blm();
			}
			return false;
		}
		#endregion
	}
}
