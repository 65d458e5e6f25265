/*
 * Shows a Christmas pane that counts down days, hours and minutes to Christmas Day. From the start
 * of Dec 25 until Jan 5 the countdown is replaced by a greeting that rotates through several
 * languages. CheckCurrentTime decides the mode on every call and enables the matching timer: a
 * one-second timer refreshes the countdown, and a one-minute timer advances the greeting. Each
 * timer's tick calls CheckCurrentTime again, so the pane switches mode on its own when a boundary
 * passes. Small picture panels play sound files from the add-in's folder or open new Outlook items
 * through the host application object.
 */
using System;
using System.Windows.Forms;

namespace ChristmasDayOutlookAddin
{
    public class OutlookForm : AddinExpress.OL.ADXOlForm
    {
        /// <summary>
        /// Fires every second while the countdown shows; the interval is set in OutlookForm_Load
        /// and only CheckCurrentTime turns the timer on or off.
        /// </summary>
        private System.Windows.Forms.Timer timerDays;
        /// <summary>
        /// Fires every minute while the greeting shows, and advances greetingsIndex before
        /// re-checking the date.
        /// </summary>
        private System.Windows.Forms.Timer timerPhrases;
        private System.Windows.Forms.Label labelGreetings;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelDaysTimeValues;
        private System.Windows.Forms.Label labelLeft;
        private System.Windows.Forms.Panel panelTree;
        /// <summary>
        /// Holds two tree pictures: index 0 for the countdown period and index 1 for the greeting
        /// period.
        /// </summary>
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.LinkLabel linkLabelPoweredByAddinExpress;
        /// <summary>
        /// These buttons are plain panels with background images and hand cursors, and their Click
        /// events act as presses.
        /// </summary>
        private System.Windows.Forms.Panel buttonSound;
        private System.Windows.Forms.Panel buttonContact;
        private System.Windows.Forms.Panel buttonTask;
        private System.Windows.Forms.Panel buttonCalendar;
        private System.Windows.Forms.Panel buttonMail;
        private ToolTip toolTip;
        private System.ComponentModel.IContainer components = null;

        public OutlookForm() : base()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutlookForm));
            this.timerDays = new System.Windows.Forms.Timer(this.components);
            this.timerPhrases = new System.Windows.Forms.Timer(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonContact = new System.Windows.Forms.Panel();
            this.buttonTask = new System.Windows.Forms.Panel();
            this.buttonCalendar = new System.Windows.Forms.Panel();
            this.buttonMail = new System.Windows.Forms.Panel();
            this.buttonSound = new System.Windows.Forms.Panel();
            this.panelTree = new System.Windows.Forms.Panel();
            this.labelLeft = new System.Windows.Forms.Label();
            this.labelDaysTimeValues = new System.Windows.Forms.Label();
            this.labelGreetings = new System.Windows.Forms.Label();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.linkLabelPoweredByAddinExpress = new System.Windows.Forms.LinkLabel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // timerDays
            // 
            this.timerDays.Tick += new System.EventHandler(this.timerDays_Tick);
            // 
            // timerPhrases
            // 
            this.timerPhrases.Tick += new System.EventHandler(this.timerPhrases_Tick);
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Controls.Add(this.buttonContact);
            this.panel1.Controls.Add(this.buttonTask);
            this.panel1.Controls.Add(this.buttonCalendar);
            this.panel1.Controls.Add(this.buttonMail);
            this.panel1.Controls.Add(this.buttonSound);
            this.panel1.Controls.Add(this.panelTree);
            this.panel1.Controls.Add(this.labelLeft);
            this.panel1.Controls.Add(this.labelDaysTimeValues);
            this.panel1.Controls.Add(this.labelGreetings);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(250, 118);
            this.panel1.TabIndex = 5;
            // 
            // buttonContact
            // 
            this.buttonContact.BackColor = System.Drawing.Color.Transparent;
            this.buttonContact.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonContact.BackgroundImage")));
            this.buttonContact.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonContact.ForeColor = System.Drawing.Color.Transparent;
            this.buttonContact.Location = new System.Drawing.Point(120, 78);
            this.buttonContact.Name = "buttonContact";
            this.buttonContact.Size = new System.Drawing.Size(20, 40);
            this.buttonContact.TabIndex = 13;
            this.toolTip.SetToolTip(this.buttonContact, "Click to create a mailing list for your Christmas cards");
            this.buttonContact.Click += new System.EventHandler(this.buttonContact_Click);
            // 
            // buttonTask
            // 
            this.buttonTask.BackColor = System.Drawing.Color.Transparent;
            this.buttonTask.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonTask.BackgroundImage")));
            this.buttonTask.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonTask.ForeColor = System.Drawing.Color.Transparent;
            this.buttonTask.Location = new System.Drawing.Point(100, 78);
            this.buttonTask.Name = "buttonTask";
            this.buttonTask.Size = new System.Drawing.Size(20, 40);
            this.buttonTask.TabIndex = 12;
            this.toolTip.SetToolTip(this.buttonTask, "Click to create a Task for your shopping ToDo list");
            this.buttonTask.Click += new System.EventHandler(this.buttonTask_Click);
            // 
            // buttonCalendar
            // 
            this.buttonCalendar.BackColor = System.Drawing.Color.Transparent;
            this.buttonCalendar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonCalendar.BackgroundImage")));
            this.buttonCalendar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonCalendar.ForeColor = System.Drawing.Color.Transparent;
            this.buttonCalendar.Location = new System.Drawing.Point(80, 78);
            this.buttonCalendar.Name = "buttonCalendar";
            this.buttonCalendar.Size = new System.Drawing.Size(20, 40);
            this.buttonCalendar.TabIndex = 11;
            this.toolTip.SetToolTip(this.buttonCalendar, "Click to create a Meeting Request for your holiday event");
            this.buttonCalendar.Click += new System.EventHandler(this.buttonCalendar_Click);
            // 
            // buttonMail
            // 
            this.buttonMail.BackColor = System.Drawing.Color.Transparent;
            this.buttonMail.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonMail.BackgroundImage")));
            this.buttonMail.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonMail.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMail.Location = new System.Drawing.Point(60, 78);
            this.buttonMail.Name = "buttonMail";
            this.buttonMail.Size = new System.Drawing.Size(20, 40);
            this.buttonMail.TabIndex = 10;
            this.toolTip.SetToolTip(this.buttonMail, "Click to create an e-mail for Santa!");
            this.buttonMail.Click += new System.EventHandler(this.buttonMail_Click);
            // 
            // buttonSound
            // 
            this.buttonSound.BackColor = System.Drawing.Color.Transparent;
            this.buttonSound.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonSound.BackgroundImage")));
            this.buttonSound.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonSound.ForeColor = System.Drawing.Color.Transparent;
            this.buttonSound.Location = new System.Drawing.Point(40, 78);
            this.buttonSound.Name = "buttonSound";
            this.buttonSound.Size = new System.Drawing.Size(20, 40);
            this.buttonSound.TabIndex = 9;
            this.toolTip.SetToolTip(this.buttonSound, "Click to hear a Christmas song!");
            this.buttonSound.Click += new System.EventHandler(this.buttonSound_Click);
            // 
            // panelTree
            // 
            this.panelTree.BackColor = System.Drawing.Color.Transparent;
            this.panelTree.Location = new System.Drawing.Point(0, 78);
            this.panelTree.Name = "panelTree";
            this.panelTree.Size = new System.Drawing.Size(40, 40);
            this.panelTree.TabIndex = 8;
            // 
            // labelLeft
            // 
            this.labelLeft.BackColor = System.Drawing.Color.Transparent;
            this.labelLeft.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelLeft.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelLeft.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(193)))), ((int)(((byte)(168)))));
            this.labelLeft.Location = new System.Drawing.Point(0, 130);
            this.labelLeft.Name = "labelLeft";
            this.labelLeft.Size = new System.Drawing.Size(250, 17);
            this.labelLeft.TabIndex = 7;
            this.labelLeft.Text = "left until Christmas";
            this.labelLeft.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelDaysTimeValues
            // 
            this.labelDaysTimeValues.BackColor = System.Drawing.Color.Transparent;
            this.labelDaysTimeValues.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelDaysTimeValues.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelDaysTimeValues.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelDaysTimeValues.ForeColor = System.Drawing.Color.White;
            this.labelDaysTimeValues.Location = new System.Drawing.Point(0, 71);
            this.labelDaysTimeValues.Name = "labelDaysTimeValues";
            this.labelDaysTimeValues.Size = new System.Drawing.Size(250, 59);
            this.labelDaysTimeValues.TabIndex = 5;
            this.labelDaysTimeValues.Text = "24 days, 11 hours, 59 minutes";
            this.labelDaysTimeValues.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolTip.SetToolTip(this.labelDaysTimeValues, "Click to hear a message from Santa!");
            this.labelDaysTimeValues.Click += new System.EventHandler(this.labelDaysTimeValues_Click);
            // 
            // labelGreetings
            // 
            this.labelGreetings.BackColor = System.Drawing.Color.Transparent;
            this.labelGreetings.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelGreetings.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelGreetings.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelGreetings.ForeColor = System.Drawing.Color.White;
            this.labelGreetings.Location = new System.Drawing.Point(0, 0);
            this.labelGreetings.Name = "labelGreetings";
            this.labelGreetings.Size = new System.Drawing.Size(250, 71);
            this.labelGreetings.TabIndex = 2;
            this.labelGreetings.Text = "Merry Christmas and Happy New Year!";
            this.labelGreetings.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelGreetings.Visible = false;
            this.labelGreetings.Click += new System.EventHandler(this.labelDaysTimeValues_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "xt-1.png");
            this.imageList.Images.SetKeyName(1, "xt-2.png");
            // 
            // linkLabelPoweredByAddinExpress
            // 
            this.linkLabelPoweredByAddinExpress.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelPoweredByAddinExpress.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.linkLabelPoweredByAddinExpress.Font = new System.Drawing.Font("Arial", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.linkLabelPoweredByAddinExpress.LinkColor = System.Drawing.Color.Black;
            this.linkLabelPoweredByAddinExpress.Location = new System.Drawing.Point(0, 118);
            this.linkLabelPoweredByAddinExpress.Name = "linkLabelPoweredByAddinExpress";
            this.linkLabelPoweredByAddinExpress.Size = new System.Drawing.Size(250, 12);
            this.linkLabelPoweredByAddinExpress.TabIndex = 6;
            this.linkLabelPoweredByAddinExpress.TabStop = true;
            this.linkLabelPoweredByAddinExpress.Text = "Powered by Add-in Express";
            this.linkLabelPoweredByAddinExpress.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.linkLabelPoweredByAddinExpress.VisitedLinkColor = System.Drawing.Color.Black;
            this.linkLabelPoweredByAddinExpress.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelPoweredByAddinExpress_LinkClicked);
            // 
            // OutlookForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(243)))));
            this.ClientSize = new System.Drawing.Size(250, 130);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.linkLabelPoweredByAddinExpress);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "OutlookForm";
            this.Text = "OutlookForm";
            this.Load += new System.EventHandler(this.OutlookForm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Shown in order by timerPhrases_Tick; the first entry matches the label's design-time
        /// text.
        /// </summary>
        private string[] greetings = new string[] {
            "Merry Christmas and Happy New Year!",
            "Joyeux Noël et bonne année!",
            "Frohes Fest und guten Rutsch!",
            "Boas Festas e Feliz Ano Novo!",
            "Holiday Greetings! Celebrate each day!",
            "¡Feliz Navidad y próspero año nuevo!",
            "Buon Natale e felice anno nuovo!",
            "Prettige kerstdagen en een Gelukkig Nieuwjaar!"
        };
        /// <summary>
        /// Stays within 0..greetings.Length-1 because of the wrap in timerPhrases_Tick.
        /// </summary>
        private int greetingsIndex = 0;

        /// <summary>
        /// Records which imageList picture panelTree shows. It is null until the first check, so
        /// the first call always assigns a picture.
        /// </summary>
        private int? treeIndex = null;

        private void OutlookForm_Load(object sender, EventArgs e)
        {
            // Neither timer is enabled yet; CheckCurrentTime below enables exactly one of them.
            timerDays.Interval = 1000;
            timerPhrases.Interval = 1000 * 60;

            CheckCurrentTime();
        }
        private void CheckCurrentTime()
        {
            DateTime currentDateTime = DateTime.Now;
            // The season spans a year change, so in January both bounds move back a year. On Jan
            // 3, 2025 the window is Dec 25, 2024 to Jan 5, 2025. On Dec 10, 2024 it is also Dec
            // 25, 2024 to Jan 5, 2025.
            DateTime endDateTime = new DateTime((currentDateTime.Month == 1 ? currentDateTime.Year - 1 : currentDateTime.Year), 12, 25);
            // The target is one minute past midnight, which makes the truncated minute count round
            // up. At 23:58:30 on Dec 24 the span is 2 min 30 s, and the label reads "2 minutes".
            endDateTime = endDateTime.AddMinutes(1);
            DateTime startDateTime = new DateTime((currentDateTime.Month == 1 ? currentDateTime.Year : currentDateTime.Year + 1), 1, 5);
            // Taking the minute off again makes the test start at midnight itself; Jan 5 counts
            // only up to 00:00.
            if (currentDateTime >= endDateTime.AddMinutes(-1) && currentDateTime <= startDateTime)
            {
                // Assigns the picture only when the mode changes, not on every one-second tick.
                if (!(treeIndex.HasValue && 1 == treeIndex.Value))
                {
                    treeIndex = 1;
                    this.panelTree.BackgroundImage = imageList.Images[1];
                }

                labelDaysTimeValues.Visible = false;
                labelLeft.Visible = false;
                labelGreetings.Visible = true;
                this.labelGreetings.Text = greetings[greetingsIndex];

                // Only the minute timer runs here. Its tick repeats this check, which brings the
                // countdown back once Jan 5 00:00 has passed.
                timerDays.Enabled = false;
                timerPhrases.Enabled = true;
            }
            else
            {
                if (!(treeIndex.HasValue && 0 == treeIndex.Value))
                {
                    treeIndex = 0;
                    this.panelTree.BackgroundImage = imageList.Images[0];
                }

                if (endDateTime < startDateTime)
                {
                    // Retargets this year's Dec 25. This matters in January after the 5th, when
                    // the window above pointed at last year: on Jan 10, 2025 the target becomes
                    // Dec 25, 2025 00:01.
                    endDateTime = new DateTime(currentDateTime.Year, 12, 25);
                    endDateTime = endDateTime.AddMinutes(1);
                }
                labelDaysTimeValues.Visible = true;
                labelLeft.Visible = true;
                labelGreetings.Visible = false;
                TimeSpan result = endDateTime - currentDateTime;
                // With no days or hours and one minute, less than a minute remains until midnight,
                // so seconds are shown instead. A span of 1 min 29 s shows "30 seconds", and 1 min
                // 0 s shows "1 second".
                if (result.Days == 0 && result.Hours == 0 && result.Minutes == 1)
                {
                    if (result.Seconds + 1 == 1)
                        this.labelDaysTimeValues.Text = (result.Seconds + 1).ToString() + " second";
                    else
                        this.labelDaysTimeValues.Text = (result.Seconds + 1).ToString() + " seconds";
                }
                else
                {
                    string resultText = string.Empty;
                    if (result.Days != 0)
                    {
                        if (result.Days == 1)
                            resultText += result.Days.ToString() + " day, ";
                        else
                            resultText += result.Days.ToString() + " days, ";
                    }
                    // Hours are kept whenever days are shown, so the text reads "3 days, 0 hours,
                    // 5 minutes" rather than dropping the zero.
                    if (result.Hours != 0 || (result.Hours == 0 && result.Days > 0))
                    {
                        if (result.Hours == 1)
                            resultText += result.Hours.ToString() + " hour, ";
                        else
                            resultText += result.Hours.ToString() + " hours, ";
                    }
                    // Minutes are always appended, even when zero, as in "14 hours, 0 minutes".
                    if (result.Minutes == 1)
                        resultText += result.Minutes.ToString() + " minute";
                    else
                        resultText += result.Minutes.ToString() + " minutes";
                    labelDaysTimeValues.Text = resultText;
                }

                timerDays.Enabled = true;
                timerPhrases.Enabled = false;
            }
        }
        private void timerDays_Tick(object sender, EventArgs e)
        {
            CheckCurrentTime();
        }
        private void timerPhrases_Tick(object sender, EventArgs e)
        {
            // Advances before the check so each minute shows the next greeting; after the last
            // entry it wraps to the first.
            greetingsIndex++;
            if (greetingsIndex >= greetings.Length)
                greetingsIndex = 0;

            CheckCurrentTime();
        }

        private void linkLabelPoweredByAddinExpress_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the link through the shell, which passes it to the default browser.
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.FileName = "http://www.addin-vendor.example/add-in-net/outlook-regions-basics.php?ref1=christmas-addin";
            p.StartInfo.UseShellExecute = true;
            p.StartInfo.RedirectStandardOutput = false;
            p.Start();
        }

        private void labelDaysTimeValues_Click(object sender, EventArgs e)
        {
            // Also wired to the greeting label's Click. Any failure, such as a missing sound file,
            // is swallowed silently.
            try
            {
                // CodeBase is a file URI. Its LocalPath gives the folder the assembly was loaded
                // from, and the wav file is looked up there.
                Uri uriAssembly = new Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
                System.Media.SoundPlayer soundPlayer = new System.Media.SoundPlayer(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(uriAssembly.LocalPath), "hohoho.wav"));
                soundPlayer.Play();
                soundPlayer.Dispose();
            }
            catch
            {
            }
        }

        private void buttonSound_Click(object sender, EventArgs e)
        {
            try
            {
                Uri uriAssembly = new Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
                System.Media.SoundPlayer soundPlayer = new System.Media.SoundPlayer(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(uriAssembly.LocalPath), "holly.wav"));
                soundPlayer.Play();
                soundPlayer.Dispose();
            }
            catch
            {
            }
        }

        private void buttonMail_Click(object sender, EventArgs e)
        {
            // Each item button follows the same steps: get the host application, create an item,
            // fill it and show it. Every COM object obtained is released in finally blocks,
            // innermost first, and any error is swallowed.
            try
            {
                // The as-cast leaves app null when the host object is not an Outlook application,
                // and then nothing happens.
                Outlook._Application app = this.OutlookAppObj as Outlook._Application;
                if (app != null)
                {
                    Outlook._MailItem newMail = app.CreateItem(Outlook.OlItemType.olMailItem) as Outlook._MailItem;
                    if (newMail != null)
                    {
                        try
                        {
                            Outlook.Recipients recipients = newMail.Recipients;
                            if (recipients != null)
                            {
                                try
                                {
                                    Outlook.Recipient recipient = recipients.Add("letters@north-pole.example");
                                    if (recipient != null)
                                    {
                                        try
                                        {
                                            // Resolve matches the recipient against the address
                                            // book. If it throws, the finally blocks still release
                                            // the objects before the outer catch swallows the
                                            // error.
                                            recipient.Type = (int)Outlook.OlMailRecipientType.olTo;
                                            recipient.Resolve();
                                        }
                                        finally
                                        {
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(recipient);
                                        }
                                    }
                                }
                                finally
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(recipients);
                                }
                            }
                            newMail.Subject = "Message to Santa";
                            // Display(false) shows the item without blocking, so the reference can
                            // be released right afterwards.
                            newMail.Display(false);
                        }
                        finally
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(newMail);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void buttonCalendar_Click(object sender, EventArgs e)
        {
            try
            {
                Outlook._Application app = this.OutlookAppObj as Outlook._Application;
                if (app != null)
                {
                    Outlook._AppointmentItem newAppointment = app.CreateItem(Outlook.OlItemType.olAppointmentItem) as Outlook._AppointmentItem;
                    if (newAppointment != null)
                    {
                        try
                        {
                            // Setting olMeeting opens the item as a meeting request rather than a
                            // plain appointment.
                            newAppointment.MeetingStatus = Outlook.OlMeetingStatus.olMeeting;
                            newAppointment.Subject = "Holiday Event: <details>";
                            newAppointment.Display(false);
                        }
                        finally
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(newAppointment);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void buttonTask_Click(object sender, EventArgs e)
        {
            try
            {
                Outlook._Application app = this.OutlookAppObj as Outlook._Application;
                if (app != null)
                {
                    Outlook._TaskItem newTask = app.CreateItem(Outlook.OlItemType.olTaskItem) as Outlook._TaskItem;
                    if (newTask != null)
                    {
                        try
                        {
                            newTask.Subject = "Shopping List: buy <person> a <gift>";
                            newTask.Display(false);
                        }
                        finally
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(newTask);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void buttonContact_Click(object sender, EventArgs e)
        {
            try
            {
                Outlook._Application app = this.OutlookAppObj as Outlook._Application;
                if (app != null)
                {
                    Outlook._DistListItem newDistList = app.CreateItem(Outlook.OlItemType.olDistributionListItem) as Outlook._DistListItem;
                    if (newDistList != null)
                    {
                        try
                        {
                            newDistList.Subject = "Christmas Card Mailing List";
                            newDistList.Display(false);
                        }
                        finally
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(newDistList);
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
