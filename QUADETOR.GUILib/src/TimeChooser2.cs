namespace QUADETOR.GUILib
{
    partial class TimeChooser2
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always runs, since it disposes the navigator, editors and button held in Controls.
            base.Dispose(disposing);
        }
    }
}
