/*
 * Runs a Nancy web server on localhost port 7880 from the moment the window loads. The server uses
 * Nancy's default bootstrapper, so the modules it discovers answer there. Disposing the window
 * stops the server.
 */
using Nancy.Hosting.Self;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Syvotix.MedicalExamination.Agent
{
    public class AboutBox : System.Windows.Forms.Form
    {
        NancyHost _nancy;
        private System.ComponentModel.IContainer components = null;

        public AboutBox()
        {
            InitializeComponent();
        }

        private void AboutBox_Load(object sender, EventArgs e)
        {
            var uri = new Uri("http://localhost:7880");

            var hostConfiguration = new HostConfiguration()
            {
                UrlReservations = { CreateAutomatically = true }
            };

            _nancy = new NancyHost(uri, new Nancy.DefaultNancyBootstrapper(), hostConfiguration);
            _nancy.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // _nancy is still null if the form was never loaded, so the null check lets such a
            // form be disposed too.
            if (disposing)
                _nancy?.Stop();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // AboutBox
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Name = "AboutBox";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.AboutBox_Load);
            this.ResumeLayout(false);

        }
    }
}
