using System;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using QuaneRen.Globals;
using QuaneRen.MP2003.DataProviders;
using QuaneRen.MP2003.Globals;

namespace QuaneRen.MP2003.DBManager.Cleaner.Forms
{
    /// <summary>
    /// Runs a DBCleaner on a background thread and shows its progress. Execute returns at once;
    /// the caller polls IsRunning, pumping messages, and shows or hides the window. The window
    /// hides itself when the run ends.
    /// </summary>
    public class CleanerProgressForm : Form
    {
        public delegate void CleaningErrorEventHandler(object sender, CleanerErrorEventArgs args);

        /// <summary>Raised on the cleaning thread when the run fails; the run stops there.</summary>
        public event CleaningErrorEventHandler CleaningError;

        private readonly DBCleaner cleaner;
        private Thread worker;
        private volatile bool isRunning;
        private volatile bool hadError;
        private Label lblTable;
        private ProgressBar progressBar;
        private System.Windows.Forms.Timer progressTimer;

        public CleanerProgressForm(DBCleaner cleaner)
        {
            this.cleaner = cleaner;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Label lblCaption = new Label();
            lblCaption.Location = new Point(12, 12);
            lblCaption.Size = new Size(356, 20);
            lblCaption.Text = "Удаление устаревших записей базы данных...";
            lblTable = new Label();
            lblTable.Location = new Point(12, 36);
            lblTable.Size = new Size(356, 20);
            progressBar = new ProgressBar();
            progressBar.Location = new Point(12, 60);
            progressBar.Size = new Size(356, 20);
            progressTimer = new System.Windows.Forms.Timer();
            progressTimer.Interval = 200;
            progressTimer.Tick += new EventHandler(progressTimer_Tick);

            ClientSize = new Size(380, 94);
            Controls.Add(lblCaption);
            Controls.Add(lblTable);
            Controls.Add(progressBar);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Очистка базы данных";
        }

        public bool IsRunning
        {
            get { return isRunning; }
        }

        /// <summary>True after a run that failed or was aborted.</summary>
        public bool HadError
        {
            get { return hadError; }
        }

        /// <summary>
        /// Starts the cleaning of the open base on a background thread and returns. The caller
        /// closes the base once IsRunning is false.
        /// </summary>
        public void Execute(int logClearDays, int salesClearDays, int postponedRecClearDays, IMPDataBase db, ArrayList forceDelDirs)
        {
            cleaner.Reset();
            hadError = false;
            isRunning = true;
            ShowProgress();
            worker = new Thread(delegate() { Run(logClearDays, salesClearDays, postponedRecClearDays, db, forceDelDirs); });
            worker.IsBackground = true;
            worker.Start();
            progressTimer.Start();
        }

        private void Run(int logDays, int salesDays, int postponedDays, IMPDataBase db, ArrayList forcedDirs)
        {
            try
            {
                hadError = !cleaner.Clean(logDays, salesDays, postponedDays, db, forcedDirs);
            }
            catch (Exception e)
            {
                hadError = true;
                Log.Write(e, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.Error));
                CleaningErrorEventHandler handler = CleaningError;
                if (handler != null) handler(this, new CleanerErrorEventArgs(e.Message));
            }
            finally
            {
                isRunning = false;
            }
        }

        /// <summary>Stops a running cleaning before its next statement.</summary>
        public void Abort()
        {
            cleaner.Abort();
        }

        /// <summary>At shutdown: aborts the cleaning, waits for it and closes the window.</summary>
        public void Exit()
        {
            Abort();
            if (worker != null) worker.Join();
            progressTimer.Stop();
            Close();
        }

        private void progressTimer_Tick(object sender, EventArgs e)
        {
            ShowProgress();
            if (isRunning) return;
            progressTimer.Stop();
            Hide();
        }

        private void ShowProgress()
        {
            progressBar.Maximum = Math.Max(cleaner.StepCount, 1);
            progressBar.Value = Math.Min(cleaner.Step, progressBar.Maximum);
            lblTable.Text = cleaner.CurrentTable.Length == 0 ? "Подготовка..." : "Таблица: " + cleaner.CurrentTable;
        }
    }
}
