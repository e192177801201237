/*
 * Shows the number validator's results: name, number and whether it is on WhatsApp, one row for
 * each number of the run, as FrmWaValidator.GetListResult hands them over.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    public class FrmWaValidatorResult : UIEditForm
    {
        private readonly UIDataGridView Grid1 = new UIDataGridView
        {
            Name = "Grid1",
            Location = new Point(0, 35),
            Size = new Size(560, 270),
            Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
            AllowUserToAddRows = false,
            ReadOnly = true,
            RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
        };

        public FrmWaValidatorResult(FrmWhatsApp frmPlugin, FrmWaValidator frmValidator)
        {
            int Step = 0;
            Style = UIStyle.LayuiGreen;
            Icon = App.FrmMain?.Icon;
            Controls.Add(Grid1);
            try
            {
                Step = 1;
                // The validator's list is complete when it opens this dialog.
                var rows = frmValidator.GetListResult().Result;

                Step = 2;
                // The columns come from the row's properties: Name, Number and Valid.
                Grid1.DataSource = rows;
                Grid1.Columns["Name"].HeaderText = BaseConfig<CT>.Current.Name;
                Text = $"Number Validator : {rows.Count}";
            }
            catch (Exception ex)
            {
                frmPlugin.AddLog($"FrmWaValidatorResult step {Step} : {ex.Message}", "Error", true);
            }
        }
    }
}
