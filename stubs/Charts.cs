// Stand-in for the charts library (Sage.PL.Charts and its client facades): plain Windows Forms
// windows that show what they are given, the chart list read from the XML and the DataSet in a grid.
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Sage.PL.Charts.ClientFacade;

namespace Sage.PL.Charts
{
    public class ChartDataEventArgs : EventArgs
    {
        public ChartDataEventArgs(int id)
        {
            ID = id;
        }

        public int ID { get; private set; }
    }

    public class BaseDataResult
    {
        public string ErrorMessage { get; private set; }

        public int Status { get; set; }

        public void SetError(string message, int status)
        {
            ErrorMessage = message;
            Status = status;
        }
    }

    public class SaveChartDataResult : BaseDataResult
    {
        public DataSet Data { get; set; }
    }

    public class UndoChangesChartDataResult : BaseDataResult
    {
    }

    public class AppSessionData
    {
        public AppSessionData(bool isDialog)
        {
            IsDialog = isDialog;
        }

        public bool IsDialog { get; set; }

        public bool WidocznyPrzyciskWykonajDlaZaznaczonych { get; set; }
    }

    public class ChartData
    {
        public ChartData(DataSet data, MemoryStream layout)
        {
            Data = data;
            Layout = layout;
        }

        public DataSet Data { get; private set; }

        public MemoryStream Layout { get; private set; }
    }

    public class ChartListData : ChartData
    {
        public ChartListData(DataSet data, MemoryStream layout) : base(data, layout)
        {
        }
    }

    /// <summary>The chart list window: the charts of the XML (every element with an Id).</summary>
    internal sealed class ChartListForm : Form
    {
        private readonly ChartListClientFacade facade;
        private readonly ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };
        private readonly Label status = new Label { Dock = DockStyle.Bottom, Height = 24 };

        internal ChartListForm(ChartListClientFacade facade, ChartListData data)
        {
            this.facade = facade;
            Text = "Charts";
            Width = 420;
            Height = 300;
            list.Columns.Add("ID", 60);
            list.Columns.Add("Name", 320);
            if (data.Layout != null)
            {
                foreach (XElement chart in XDocument.Load(data.Layout).Descendants().Where(e => e.Attribute("Id") != null))
                {
                    list.Items.Add(new ListViewItem(new[] { (string)chart.Attribute("Id"), (string)chart.Attribute("Name") ?? chart.Value }));
                }
            }
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34 };
            buttons.Controls.Add(Button("Preview", id => Preview(id)));
            buttons.Controls.Add(Button("Print", id => Print(id)));
            buttons.Controls.Add(Button("Data", id =>
            {
                SaveChartDataResult result = FetchData(id);
                status.Text = result == null ? "" : result.Data != null ? "Rows: " + result.Data.Tables[0].Rows.Count : result.ErrorMessage;
            }));
            Controls.Add(list);
            Controls.Add(buttons);
            Controls.Add(status);
        }

        private Button Button(string text, Action<int> onSelected)
        {
            Button button = new Button { Text = text };
            button.Click += (sender, e) =>
            {
                if (list.SelectedItems.Count == 1)
                {
                    onSelected(int.Parse(list.SelectedItems[0].Text));
                }
            };
            return button;
        }

        public void Preview(int id)
        {
            facade.OnPreviewChart(this, new ChartDataEventArgs(id));
        }

        public void Print(int id)
        {
            facade.OnPrintChart(this, new ChartDataEventArgs(id));
        }

        public SaveChartDataResult FetchData(int id)
        {
            return facade.OnFetchChartData(this, new ChartDataEventArgs(id));
        }
    }

    /// <summary>The pivot window: the DataSet's first table in a grid, the layout XML below it.</summary>
    internal sealed class PivotForm : Form
    {
        internal PivotForm(ChartData data)
        {
            DataTable table = data.Data.Tables.Count > 0 ? data.Data.Tables[0] : null;
            Text = "Pivot chart" + (table != null ? " - " + table.TableName : "");
            Width = 520;
            Height = 320;
            Controls.Add(new DataGridView { Dock = DockStyle.Fill, DataSource = table, ReadOnly = true, AllowUserToAddRows = false });
            Controls.Add(new Label { Dock = DockStyle.Bottom, Height = 40, Text = data.Layout != null ? Encoding.UTF8.GetString(data.Layout.ToArray()) : "(no layout)" });
        }
    }

    internal static class ChartWindow
    {
        /// <summary>Opens the window owned by the given window: modal for a dialog session.</summary>
        internal static Form Show(Form form, IWin32Window owner, AppSessionData session, Icon icon)
        {
            if (icon != null)
            {
                form.Icon = icon;
            }
            Form ownerForm = owner != null ? Control.FromHandle(owner.Handle) as Form : null;
            if (session.IsDialog)
            {
                form.ShowDialog(ownerForm);
            }
            else
            {
                form.Show(ownerForm);
            }
            return form;
        }
    }
}

namespace Sage.PL.Charts.ClientFacade
{
    public delegate SaveChartDataResult ChartDataRequestHandler(object sender, ChartDataEventArgs e);

    public class ChartListClientFacade
    {
        private static ChartListClientFacade current;

        /// <summary>The chart list windows raise their events through the facade made last.</summary>
        public ChartListClientFacade()
        {
            current = this;
        }

        public event EventHandler<ChartDataEventArgs> PreviewChart;

        public event EventHandler<ChartDataEventArgs> PrintChart;

        public event ChartDataRequestHandler FetchChartData;

        public static Form ShowChartsList(IWin32Window owner, ChartListData data, AppSessionData session, Icon icon)
        {
            return ChartWindow.Show(new ChartListForm(current, data), owner, session, icon);
        }

        internal void OnPreviewChart(object sender, ChartDataEventArgs e)
        {
            PreviewChart?.Invoke(sender, e);
        }

        internal void OnPrintChart(object sender, ChartDataEventArgs e)
        {
            PrintChart?.Invoke(sender, e);
        }

        internal SaveChartDataResult OnFetchChartData(object sender, ChartDataEventArgs e)
        {
            return FetchChartData?.Invoke(sender, e);
        }
    }

    public class ChartsClientFacade
    {
        public static Form ShowPivotGridWithChart(IWin32Window owner, ChartData data, AppSessionData session, Icon icon)
        {
            return ChartWindow.Show(new PivotForm(data), owner, session, icon);
        }
    }
}

namespace Sage.PL.Charts.Definitions
{
}
