using System.Reflection;
using CropRecordsClientDB;

namespace DalbeZo.WPF
{
    /// <summary>
    /// One column of a list or report grid: read from a row property's ListColumnAttribute, or
    /// made by hand for columns that are no property (years, nutrients). Columns sort by Order.
    /// </summary>
    public class ListColumn : IComparable<ListColumn>, IDisposable
    {
        public ListColumn(string binding, string control, string caption, bool isEditable = true, int order = 999, int width = 0,
            int reportWidth = 0, string reportDisplayFormat = null, string graphStyle = null, bool isCaptionless = false, Type type = null)
        {
            Binding = binding;
            Control = control;
            Caption = caption;
            IsEditable = isEditable;
            Order = order;
            Width = width;
            ReportWidth = reportWidth;
            ReportDisplayFormat = reportDisplayFormat;
            CustomReportGraphStyle = graphStyle;
            IsCaptionless = isCaptionless;
            Type = type ?? typeof(string);
        }

        public string Binding { get; set; }
        public string Control { get; set; }
        public string Caption { get; set; }
        public bool IsEditable { get; set; }
        public bool IsVisible { get; set; } = true;
        public int Order { get; set; }
        public int Width { get; set; }
        public int ReportWidth { get; set; }
        public string ReportDisplayFormat { get; set; }
        public string CustomReportGraphStyle { get; set; }
        public bool IsCaptionless { get; set; }
        public Type Type { get; set; }

        /// <summary>
        /// The columns of the properties carrying a ListColumnAttribute (caption defaults to the
        /// property name), followed by the extra columns in the order given.
        /// </summary>
        public static List<ListColumn> LoadListColumns(PropertyInfo[] properties, List<ListColumn> extraColumns = null)
        {
            List<ListColumn> columns = new List<ListColumn>();
            foreach (PropertyInfo property in properties)
            {
                ListColumnAttribute a = property.GetCustomAttribute<ListColumnAttribute>();
                if (a == null) continue;
                columns.Add(new ListColumn(property.Name, a.Control, string.IsNullOrEmpty(a.Caption) ? property.Name : a.Caption, a.IsEditable, a.Order,
                    a.Width, a.ReportWidth, a.ReportDisplayFormat, a.GraphStyle, a.IsCaptionless, property.PropertyType));
            }
            return LoadListColumns(columns, extraColumns);
        }

        public static List<ListColumn> LoadListColumns(List<ListColumn> columns, List<ListColumn> extraColumns = null)
        {
            List<ListColumn> result = new List<ListColumn>(columns);
            if (extraColumns != null) result.AddRange(extraColumns);
            return result;
        }

        public int CompareTo(ListColumn other) => other == null ? 1 : Order.CompareTo(other.Order);

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The columns a list shows.
    /// </summary>
    public class ListColumnConfiguration : IDisposable
    {
        public List<ListColumn> ListColumns { get; set; } = new List<ListColumn>();

        public void Dispose()
        {
            ListColumns?.ForEach(c => c.Dispose());
            ListColumns?.Clear();
        }
    }
}
