using Nancy.Hosting.Self;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Syvotix.MedicalExamination.Agent
{
    public class Form1 : System.Windows.Forms.Form
    {
        NancyHost _nancy;
        private System.ComponentModel.IContainer components = null;

        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            var uri = new Uri($"http://localhost:7880");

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
            if (disposing)
                _nancy?.Stop();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // Form1
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Name = "Form1";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);

        }
    }
}
