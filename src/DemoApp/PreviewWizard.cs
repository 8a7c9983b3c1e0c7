/*
 * Runs a step-by-step dialog that first previews a transaction and then either saves it or updates
 * an existing one, using Back, Next and Cancel buttons. Six screen controls are stacked in
 * holderPanel, and the one at child index 0 is the current screen: each button handler reads
 * Controls[0] and navigates by moving another screen to index 0. The route after the preview
 * depends on ToolCode, which the caller sets, and on ActionCode, which is read from GlobalData.
 * Button Tag strings record each button's current role, and Cancel is true if the form closed
 * while btn_Cancel still had its Cancel role.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DemoApp {
	public class PreviewWizard : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

				
		/// <summary>
		/// Holds an ActionType value. If it is neither 1 nor 2, a Next click on the preview screen
		/// does nothing after validation.
		/// </summary>
		int actionCode = -1;
		internal enum ActionType {
			NewSequence=1,
			Update=2
		};
        /// <summary>
        /// Set to true only while btn_Cancel's Tag is still "Cancel", either by its click handler
        /// or by the FormClosing handler.
        /// </summary>
        bool cancel = false;
        /// <summary>
        /// Only the Evsavo value is tested, so ApplicationManager, TransactionRecorder and an unset
        /// ToolCode of 0 all take the non-Evsavo routes.
        /// </summary>
        internal enum ToolType  { 
                          ApplicationManager=1,
                          Evsavo=2,
                          TransactionRecorder =3};

        /// <summary>
        /// These are the int values returned by apmUpdateScreen1's navigation queries: Back leaves
        /// the screen, Stall keeps it, and Next moves forward.
        /// </summary>
        public enum NavigationConstants
        {
            Back = -1,
            Stall = 0,
            Next = 1
        }
        [DllImport("User32", CharSet=CharSet.Auto)]
       private extern static IntPtr  GetSystemMenu(IntPtr hWnd,bool bRevert);

       private TableLayoutPanel tableLayoutPanel3;
       private Button btn_Back;
       private Button btn_Next;
       private Button btn_Cancel;
       private Panel holderPanel;
       private PreviewScreen screen_Preview;
       private EvsavoSaveComponent screen_EvsavoSave;
       private LocationsUserControl screen_EvsavoLocations;
       private APMUpdateScreen apmUpdateScreen1;
       private EvsavoUpdate evsavoUpdate;
       private APM_SaveSettings apmSaveSettings;

       //data related to evsavo_save
	   private int toolCode;

		public PreviewWizard()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            btn_Back.Tag = "Back";
            btn_Next.Tag = "Next";
            btn_Cancel.Tag = "Cancel";

            // Every screen fills holderPanel, so only the screen at child index 0 is visible, and
            // the handlers treat Controls[0] as that screen.
            apmUpdateScreen1.Dock = DockStyle.Fill;
            apmSaveSettings.Dock = DockStyle.Fill;
            screen_Preview.Dock = DockStyle.Fill;
            screen_EvsavoLocations.Dock = DockStyle.Fill;
            screen_EvsavoSave.Dock = DockStyle.Fill;
            evsavoUpdate.Dock = DockStyle.Fill;
		    // The preview goes in front first, and Back stays disabled because there is no earlier
		    // screen.
		    holderPanel.Controls.SetChildIndex(screen_Preview,0);
			btn_Back.Enabled=false;
			screen_Preview.populateData();
            
			CenterToParent();
		
			// The value is copied once here, so later changes to GlobalData only reach this form
			// through the ActionCode setter.
			ActionCode=csExWB.GlobalData.getInstance().ActionCode;


            this.Icon = DemoApp.Properties.Resources.appmanager;
            this.Text = TranslationManager.GetString("apm.PreviewSave.preivewTransaction.Text");
            btn_Back.Text = TranslationManager.GetString("apm.PreviewSave.buttonBack.Text");
            btn_Next.Text = TranslationManager.GetString("apm.PreviewSave.buttonNext.Text");
            btn_Cancel.Text = TranslationManager.GetString("apm.PreviewSave.buttonCancel.Text");

            // Both save screens raise enableButton with a button name and a flag, and
            // enableNavigationButtons applies the change on the form's thread.
            apmSaveSettings.enableButton += enableNavigationButtons;
            screen_EvsavoSave.enableButton += enableNavigationButtons;
		}
       /// <summary>
       /// Tells RemoveMenu to read its second argument as a zero-based position, not as a command
       /// identifier.
       /// </summary>
       const int MF_BYPOSITION = 0x400;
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.btn_Back = new System.Windows.Forms.Button();
            this.btn_Next = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.holderPanel = new System.Windows.Forms.Panel();
            this.apmSaveSettings = new DemoApp.APM_SaveSettings();
            this.evsavoUpdate = new DemoApp.EvsavoUpdate();
            this.apmUpdateScreen1 = new DemoApp.APMUpdateScreen();
            this.screen_EvsavoLocations = new DemoApp.LocationsUserControl();
            this.screen_EvsavoSave = new DemoApp.EvsavoSaveComponent();
            this.screen_Preview = new DemoApp.PreviewScreen();
            this.tableLayoutPanel3.SuspendLayout();
            this.holderPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 4;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 113F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 113F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 113F));
            this.tableLayoutPanel3.Controls.Add(this.btn_Back, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.btn_Next, 2, 1);
            this.tableLayoutPanel3.Controls.Add(this.btn_Cancel, 3, 1);
            this.tableLayoutPanel3.Controls.Add(this.holderPanel, 0, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 93.03201F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 6.967985F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(878, 549);
            this.tableLayoutPanel3.TabIndex = 2;
            // 
            // btn_Back
            // 
            this.btn_Back.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Back.Location = new System.Drawing.Point(542, 518);
            this.btn_Back.Name = "btn_Back";
            this.btn_Back.Size = new System.Drawing.Size(107, 23);
            this.btn_Back.TabIndex = 0;
            this.btn_Back.Tag = "Back";
            this.btn_Back.Text = "&Back";
            this.btn_Back.UseVisualStyleBackColor = true;
            this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
            // 
            // btn_Next
            // 
            this.btn_Next.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Next.Location = new System.Drawing.Point(655, 518);
            this.btn_Next.Name = "btn_Next";
            this.btn_Next.Size = new System.Drawing.Size(107, 23);
            this.btn_Next.TabIndex = 1;
            this.btn_Next.Tag = "Next";
            this.btn_Next.Text = "&Next";
            this.btn_Next.UseVisualStyleBackColor = true;
            this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.Location = new System.Drawing.Point(768, 518);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(107, 23);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Tag = "Cancel";
            this.btn_Cancel.Text = "&Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // holderPanel
            // 
            this.tableLayoutPanel3.SetColumnSpan(this.holderPanel, 4);
            this.holderPanel.Controls.Add(this.apmSaveSettings);
            this.holderPanel.Controls.Add(this.evsavoUpdate);
            this.holderPanel.Controls.Add(this.apmUpdateScreen1);
            this.holderPanel.Controls.Add(this.screen_EvsavoLocations);
            this.holderPanel.Controls.Add(this.screen_EvsavoSave);
            this.holderPanel.Controls.Add(this.screen_Preview);
            this.holderPanel.Location = new System.Drawing.Point(3, 3);
            this.holderPanel.Name = "holderPanel";
            this.holderPanel.Size = new System.Drawing.Size(872, 504);
            this.holderPanel.TabIndex = 3;
            // 
            // apmSaveSettings
            // 
            this.apmSaveSettings.Location = new System.Drawing.Point(634, 21);
            this.apmSaveSettings.Name = "apmSaveSettings";
            this.apmSaveSettings.Size = new System.Drawing.Size(188, 108);
            this.apmSaveSettings.TabIndex = 6;
            // 
            // evsavoUpdate
            // 
            this.evsavoUpdate.Location = new System.Drawing.Point(3, 394);
            this.evsavoUpdate.Name = "evsavoUpdate";
            this.evsavoUpdate.Size = new System.Drawing.Size(849, 77);
            this.evsavoUpdate.TabIndex = 5;
            // 
            // apmUpdateScreen1
            // 
            this.apmUpdateScreen1.Location = new System.Drawing.Point(322, 116);
            this.apmUpdateScreen1.Name = "apmUpdateScreen1";
            this.apmUpdateScreen1.Size = new System.Drawing.Size(269, 92);
            this.apmUpdateScreen1.TabIndex = 4;
            // 
            // screen_EvsavoLocations
            // 
            this.screen_EvsavoLocations.Location = new System.Drawing.Point(9, 190);
            this.screen_EvsavoLocations.Name = "screen_EvsavoLocations";
            this.screen_EvsavoLocations.Size = new System.Drawing.Size(307, 213);
            this.screen_EvsavoLocations.TabIndex = 3;
            // 
            // screen_EvsavoSave
            // 
            this.screen_EvsavoSave.Location = new System.Drawing.Point(343, 9);
            this.screen_EvsavoSave.Name = "screen_EvsavoSave";
            this.screen_EvsavoSave.Size = new System.Drawing.Size(149, 120);
            this.screen_EvsavoSave.TabIndex = 2;
            // 
            // screen_Preview
            // 
            this.screen_Preview.Location = new System.Drawing.Point(0, 0);
            this.screen_Preview.Name = "screen_Preview";
            this.screen_Preview.Size = new System.Drawing.Size(275, 184);
            this.screen_Preview.TabIndex = 0;
            // 
            // PreviewWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(878, 549);
            this.Controls.Add(this.tableLayoutPanel3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PreviewWizard";
            this.Text = "PreviewSaveForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PreviewWizard_FormClosing);
            this.Load += new System.EventHandler(this.PreviewWizard_Load);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.holderPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		#region Getters and Setters methods
		public bool Cancel{
			get{return cancel;}
		}

        /// <summary>
        /// Must be set before the first Next click on the preview screen; if it stays at 0, the
        /// Evsavo routes are never taken.
        /// </summary>
        public int ToolCode{
			set{toolCode=value;}
			get{return toolCode;}
        }

       
               public int ActionCode{
			set{actionCode=value;}
			get{return actionCode;}
        }

		#endregion

        #region Button Click Event Handlers
		void btn_Back_Click(object sender, System.EventArgs e){
            Logger.Log("Back button Clicked ");

            // The current screen is whichever control sits at child index 0 of holderPanel.
            UserControl UCurrentScreen = (UserControl)holderPanel.Controls[0];
            
            // isBackAllowed is asked only with evsavoUpdate in front; false brings its step list back.
            if(UCurrentScreen.Equals(apmSaveSettings) || UCurrentScreen.Equals(screen_EvsavoLocations) || (UCurrentScreen.Equals(evsavoUpdate) && evsavoUpdate.isBackAllowed()))
			{
				btn_Back.Enabled=false;
				holderPanel.Controls.SetChildIndex(screen_Preview,0);
                // Next may have been turned into Save or Update, so its text and Tag are reset
                // when going back to the preview.
                btn_Next.Text = TranslationManager.GetString("apm.PreviewSave.buttonNext.Text");
				btn_Next.Tag="Next";
                Text = TranslationManager.GetString("apm.PreviewSave.preivewTransaction.Text");
            }
            else if (UCurrentScreen.Equals(evsavoUpdate))
            {
                btn_Next.Text = TranslationManager.GetString("apm.PreviewSave.buttonNext.Text");
                btn_Next.Tag = "Next";
            }
            else if (UCurrentScreen.Equals(screen_EvsavoSave))
            {
                // Back from this save screen returns one step, to the locations screen, and Back
                // stays enabled.
                holderPanel.Controls.SetChildIndex(screen_EvsavoLocations, 0);
                btn_Next.Text = TranslationManager.GetString("apm.PreviewSave.buttonNext.Text");
                btn_Next.Tag = "Next";
            }
            else if (UCurrentScreen.Equals(apmUpdateScreen1))
            {
                // Stall keeps this screen and only resets Next to its Next role; Back returns to
                // the preview; any other value does nothing.
                if (apmUpdateScreen1.GetBackNavigationConstants() == (int)NavigationConstants.Stall)
                    {
                   btn_Next.Text = TranslationManager.GetString("apm.PreviewSave.buttonNext.Text");
                   btn_Next.Tag="Next";
                }
                else if (apmUpdateScreen1.GetBackNavigationConstants()== (int)NavigationConstants.Back)
                {
                    Text = TranslationManager.GetString("apm.PreviewSave.preivewTransaction.Text");
                    holderPanel.Controls.SetChildIndex(screen_Preview, 0);
                    btn_Back.Enabled = false;

                }
            }
		}

		void btn_Next_Click(object sender, System.EventArgs e){
            Logger.Log("Next button Clicked ");
			UserControl UCurrentScreen=(UserControl)holderPanel.Controls[0];

			if(UCurrentScreen.Equals(screen_Preview))
			{
					if(!screen_Preview.isDataValid())
					{
                        Logger.Log("Returning due screen_Preview.isDataValid return false");
						return ;
					}
			     
					// There are four routes: Evsavo with a new sequence goes to the locations
					// screen, Evsavo with an update goes to evsavoUpdate, any other tool with a
					// new sequence goes to apmSaveSettings, and any other tool with an update goes
					// to apmUpdateScreen1.
					if (ToolCode == (int)ToolType.Evsavo && ActionCode == (int)ActionType.NewSequence)
					{
						Logger.Log("Showing Evsavo Locations Screen  . . . ");
						holderPanel.Controls.SetChildIndex(screen_EvsavoLocations, 0);
						screen_EvsavoLocations.LoadLocations();
						btn_Back.Enabled = true;
						Text = TranslationManager.GetString("apm.PreviewSave.saveTransaction.Text");
					}
					else if (ToolCode == (int)ToolType.Evsavo && ActionCode == (int)ActionType.Update)
					{
						Logger.Log("Showing Evsavo Update Screen  . . . ");
						holderPanel.Controls.SetChildIndex(evsavoUpdate, 0);
						evsavoUpdate.startTransactionNameLoading();
						btn_Back.Enabled = true;
						Text = TranslationManager.GetString("apm.PreviewSave.updateTransaction.Text");
					}
					else if (ActionCode == (int)ActionType.NewSequence)
					{
						Logger.Log("Showing APM Save Settings Screen  . . . ");

						holderPanel.Controls.SetChildIndex(apmSaveSettings,0);
						apmSaveSettings.loadData();
                        // This route has only one settings screen before saving, so Next becomes
                        // Save straight away.
                        btn_Next.Text = TranslationManager.GetString("apm.PreviewSave.buttonSave.Text");
						btn_Next.Tag="Save";
					    
						btn_Back.Enabled=true;
                        Text = TranslationManager.GetString("apm.PreviewSave.saveTransaction.Text");
					}
					else if (ActionCode == (int)ActionType.Update)
					{
						Logger.Log("Showing APM Update Screen  . . . ");

                        holderPanel.Controls.SetChildIndex(apmUpdateScreen1,0);
                        btn_Next.Text = TranslationManager.GetString("apm.PreviewSave.buttonNext.Text");
						btn_Next.Tag="Next";                    

						btn_Back.Enabled=true;
                        Text = TranslationManager.GetString("apm.PreviewSave.updateTransaction.Text");                       
                        // Sequence names are loaded the first time only, so going Back and then
                        // Next again does not reload them.
                        if (!apmUpdateScreen1.isSequenceNamesLoaded())
                        {
                            apmUpdateScreen1.initLoadingSequenceNames();
                        }					
					}
					return ;
			}
			else if(UCurrentScreen.Equals(screen_EvsavoLocations))
			{
				if (!screen_EvsavoLocations.isDataValid())
				{
					return;
				}
				// The chosen locations are stored in GlobalData before screen_EvsavoSave is
				// brought forward and loaded.
				csExWB.GlobalData.getInstance().PrimaryLocation = screen_EvsavoLocations.PrimaryLocation;
				csExWB.GlobalData.getInstance().SecondaryLocations = screen_EvsavoLocations.SecondaryLocations;
				holderPanel.Controls.SetChildIndex(screen_EvsavoSave, 0);
				screen_EvsavoSave.loadData();
				btn_Next.Text = TranslationManager.GetString("apm.PreviewSave.buttonSave.Text");
				btn_Next.Tag = "Save";
			}
			else if(UCurrentScreen.Equals(apmSaveSettings) || UCurrentScreen.Equals(screen_EvsavoSave))
			{
                Logger.Log("APM Save Button Clicked");
                // EvsavoSaveComponent is an APM_SaveSettings that saves to Evsavo.
                APM_SaveSettings saveScreen = (APM_SaveSettings)UCurrentScreen;

		        if(!saveScreen.isDataValid())
		        {
			       return ;
		        }
				// Back and Next are disabled while the save runs, and Cancel becomes Close, so
				// closing after this point leaves Cancel false.
				btn_Back.Enabled=false;
				btn_Next.Enabled=false;
                Text = TranslationManager.GetString("apm.PreviewSave.saveTransaction.Text");
				saveScreen.initSaveOperation();
                btn_Cancel.Text = TranslationManager.GetString("apm.PreviewSave.buttonClose.Text");
				btn_Cancel.Tag="Close";
			}
			else if(UCurrentScreen.Equals(apmUpdateScreen1))
			{
                if (!apmUpdateScreen1.isDataValid())
                {
                    Logger.Log("Returning since apmUpdate data validation failed . . ");
                    return;
                }

				// On Stall the handler only logs and stays on this screen. On Next, btn_Next's Tag
				// tells the first click, which turns Next into Update, apart from the second
				// click, which starts the update.
				int forwardNavigation = apmUpdateScreen1.GetForwardNavigationConstants();
				if(forwardNavigation== (int)NavigationConstants.Stall)
				{
					Logger.Log("apmUpdateScreen1.GetForwardNavigationConstants() == (int)NavigationConstants.Stall");
				}
				else if(forwardNavigation== (int)NavigationConstants.Next)
				{  
					if(btn_Next.Tag.Equals("Next"))
					{
                        Text = TranslationManager.GetString("apm.PreviewSave.updateTransaction.Text");
						Logger.Log("apmUpdateScreen1.GetForwardNavigationConstants() == (int)NavigationConstants.Next ");
						// Cancel becomes Close already at this step, before the update starts, so
						// closing from here on leaves Cancel false.
						btn_Cancel.Tag="Close";
                        btn_Cancel.Text = TranslationManager.GetString("apm.PreviewSave.buttonClose.Text");
                        btn_Next.Text = TranslationManager.GetString("apm.PreviewSave.buttonUpdate.Text");
						btn_Next.Tag="Update";
					}
					else if(btn_Next.Tag.Equals("Update"))
					{
                        Text = TranslationManager.GetString("apm.PreviewSave.updateTransaction.Text");
						Logger.Log("apmUpdateScreen1.GetForwardNavigationConstants() == (int)NavigationConstants.Next & btn_Next.Text.Equals(Update) ");
						btn_Back.Enabled=false;
						apmUpdateScreen1.initUpdateOperation();
					}
				}
				return;
			}
			else if(UCurrentScreen.Equals(evsavoUpdate))
			{
				if (!evsavoUpdate.isDataValid())
				{
					return;
				}
				// The first Next shows the comparison and turns Next into Update; the next one
				// starts the update.
				if (!evsavoUpdate.nextClicked())
				{
					btn_Next.Text = TranslationManager.GetString("apm.PreviewSave.buttonUpdate.Text");
					btn_Next.Tag = "Update";
				}
				else
				{
					// While the update runs, Back is disabled and closing the form counts as
					// Close, not as Cancel.
					btn_Back.Enabled = false;
					btn_Cancel.Text = TranslationManager.GetString("apm.PreviewSave.buttonClose.Text");
					btn_Cancel.Tag = "Close";
					evsavoUpdate.initUpdateOperation();
				}
			}
		}


        void btn_Cancel_Click(object sender, System.EventArgs e)
        {
            // Close also raises FormClosing, which applies the same Tag check.
            if (btn_Cancel.Tag.Equals("Cancel"))
            {
                cancel = true;
            }
            this.Close();
        }
		#endregion				
	
	

		//Called from file modules
		public void enableNavigationButtons(string buttonName, bool enable)
		{
			//This is the MethodInvoker
			MethodInvoker mi = delegate
			{
				
				// The name is compared with fixed strings, not with the buttons' current Tags, and
				// any other name is ignored.
				if(buttonName.Equals("Next"))
				{
					btn_Next.Enabled=enable;
				}
				else if(buttonName.Equals("Back"))
				{
					btn_Back.Enabled=enable;
				}
                else if (buttonName.Equals("Cancel"))
                {
                    btn_Cancel.Enabled = enable;
                }
			};

			//Use Invoke or BeginInvoke depending on 
			//whether you want to block 
			//while the UI is updated
			//Invoke is a blocking call
			//BeginInvoke is non-blocking
			if (this.InvokeRequired) 
			{ 
				// Controls may only be changed on the thread that created them, so a call from
				// another thread is queued to the form's thread.
				this.BeginInvoke(mi);
			}
			else
			{
				mi();
			}
		}

        //Closing of the wizard
        private void PreviewWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs for every close, including the title bar button and the Close call in
            // btn_Cancel_Click, so closing in any way while btn_Cancel still has its Cancel role
            // sets Cancel to true.
            if (btn_Cancel.Tag.Equals("Cancel"))
            {
                cancel = true;
            }
        }

        [DllImport("User32", CharSet = CharSet.Auto)]
        private extern static int RemoveMenu(IntPtr hMenu, int nPosition, int wFlags);

        [DllImport("User32", CharSet = CharSet.Auto)]
        private extern static int GetMenuItemCount(IntPtr hWnd);

        private void PreviewWizard_Load(object sender, EventArgs e)
        {
            // With bRevert false, GetSystemMenu returns the window menu so it can be changed, and
            // its last entry is then removed by position.
            IntPtr hMenu = GetSystemMenu(this.Handle, false);
            int MenuCount = GetMenuItemCount(hMenu);
            RemoveMenu(hMenu, MenuCount - 1, MF_BYPOSITION);
        }
        
	}
}
