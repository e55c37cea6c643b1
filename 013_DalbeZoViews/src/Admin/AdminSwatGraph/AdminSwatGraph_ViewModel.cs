/*
 * Lets an admin view the SwatGraph for one field and year. Picking a farm loads that farm's
 * fields, and LoadGraphCommand fetches the graph's nodes and edges for the chosen field and year.
 * BuildTree turns those nodes and edges into a tree that replaces TreeNodes. For weather nodes,
 * ViewParquetDataAsync downloads the node's parquet file into the user's Downloads folder and
 * opens it in a new viewer tab. SetApp must be called after construction, since it sets App and
 * starts the farm load. TabbedView must be set before parquet data can be opened.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.ParquetView.Parquet_Viewer;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync.GetFarmsForUser;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.Admin.AdminSwatGraph
{

    [CropRecordsPCL.SRDITransient]
    public class AdminSwatGraph_ViewModel : ViewModelBase
    {
        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly MELLAREXServerConnection _serverConnection;
        private readonly CRHttpWrapper _httpWrapper;

        private Farm_V2? _selectedFarm;
        private FieldDto? _selectedField;
        /// <summary>
        /// Year sent with the graph request; the constructor starts it at the current year.
        /// </summary>
        private int _year;
        private bool _isLoading;

        public override Type WPFViewType()
        {
            return typeof(AdminSwatGraph_View);
        }

        /// <summary>
        /// Lists the last ten years, newest first: with current year Y, Range gives Y-9 up to Y,
        /// and Reverse yields Y, Y-1, down to Y-9.
        /// </summary>
        public List<int> Years { get; } = Enumerable.Range(DateTime.Now.Year - 9, 10).Reverse().ToList();

        public AdminSwatGraph_ViewModel(ClientDeviceUser clientDeviceUser,
            MELLAREXServerConnection serverConnection,
            CRHttpWrapper httpWrapper)
        {
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
            _httpWrapper = httpWrapper;

            HeaderText = "SwatGraph Viewer";
            _year = DateTime.Now.Year;
        }

        public void SetApp(CropRecordsApp app)
        {
            App = app;
            LoadFarms();
        }

        private BindingList<Farm_V2> _farms = new();
        public BindingList<Farm_V2> Farms
        {
            get => _farms;
            set
            {
                _farms = value;
                OnPropertyChanged(nameof(Farms));
            }
        }

        /// <summary>
        /// Setting a farm starts an asynchronous field load, so Fields fills in later; setting null
        /// clears the fields at once.
        /// </summary>
        public Farm_V2? SelectedFarm
        {
            get => _selectedFarm;
            set
            {
                _selectedFarm = value;
                OnPropertyChanged(nameof(SelectedFarm));
                if (value != null)
                    LoadFields(value.FarmID);
                else
                    Fields.Clear();
            }
        }

        private BindingList<FieldDto> _fields = new();
        public BindingList<FieldDto> Fields
        {
            get => _fields;
            set
            {
                _fields = value;
                OnPropertyChanged(nameof(Fields));
            }
        }

        public FieldDto? SelectedField
        {
            get => _selectedField;
            set
            {
                _selectedField = value;
                OnPropertyChanged(nameof(SelectedField));
            }
        }

        public int Year
        {
            get => _year;
            set
            {
                _year = value;
                OnPropertyChanged(nameof(Year));
            }
        }

        private BindingList<SwatGraphTreeNode> _treeNodes = new();
        public BindingList<SwatGraphTreeNode> TreeNodes
        {
            get => _treeNodes;
            set
            {
                _treeNodes = value;
                OnPropertyChanged(nameof(TreeNodes));
            }
        }

        public bool IsLoading
        {
            get => _isLoading;
            set { _isLoading = value; OnPropertyChanged(nameof(IsLoading)); }
        }

        public ICommand LoadGraphCommand => new DelegateCommand(async () => await LoadGraph());

        /// <summary>
        /// This is an async void method, so the caller never waits for it. A null result or null
        /// farm list leaves Farms unchanged; otherwise the list is refilled on the UI thread,
        /// sorted by farm name.
        /// </summary>
        private async void LoadFarms()
        {
            var result = await GetFarmsForUser3Request.GetFarmsForUser3(_serverConnection, _clientDeviceUser.ContactID);
            if (result?.Farms == null)
                return;
            RunOnUIThread(() =>
            {
                Farms.Clear();
                foreach (var farm in result.Farms.OrderBy(f => f.FarmName))
                    Farms.Add(farm);
            });
        }

        /// <summary>
        /// SelectedField is cleared together with the list, so LoadGraph cannot use a field left
        /// over from the previous farm.
        /// </summary>
        private async void LoadFields(Guid farmID)
        {
            var result = await GetFieldsForFarmRequest.GetFieldsForFarm(_serverConnection, farmID);
            if (result?.Fields == null) return;
            RunOnUIThread(() =>
            {
                Fields.Clear();
                SelectedField = null;
                foreach (var field in result.Fields.OrderBy(f => f.FieldName))
                    Fields.Add(field);
            });
        }

        /// <summary>
        /// Does nothing until a field is selected. IsLoading is reset in finally even if the
        /// request throws; the exception itself is not caught here.
        /// </summary>
        private async Task LoadGraph()
        {
            if (_selectedField is null)
                return;

            IsLoading = true;

            try
            {
                var result = await AdminGetSwatGraphNodesRequest.GetAdminSwatGraphNodes(
                    _serverConnection, _selectedField.FieldID, Year);

                var treeNodes = BuildTree(result);

                RunOnUIThread(() =>
                {
                    TreeNodes.Clear();
                    foreach (var node in treeNodes)
                        TreeNodes.Add(node);
                });
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Each edge makes its downstream node the parent of its upstream node. For example, nodes
        /// A, B and C with edges B to A and C to A give A the children B and C, and A becomes the
        /// only root. Edges naming unknown keys are skipped. A node with several downstream nodes
        /// appears under each of them. Nodes that all sit in a cycle get no root and are not shown.
        /// </summary>
        private static BindingList<SwatGraphTreeNode> BuildTree(AdminGetSwatGraphNodesResultDTO result)
        {
            var rootNodes = new BindingList<SwatGraphTreeNode>();

            if (result.Nodes.Count == 0)
                return rootNodes;

            // Build node lookup
            var nodeDict = new Dictionary<string, SwatGraphTreeNode>();
            foreach (var node in result.Nodes)
            {
                // Indexer assignment, so a repeated NodeKey overwrites the earlier entry.
                nodeDict[node.NodeKey] = new SwatGraphTreeNode
                {
                    NodeKey = node.NodeKey,
                    NodeType = node.NodeType,
                    Status = node.Status
                };
            }

            // Wire up edges: downstream -> children
            var hasParent = new HashSet<string>();
            foreach (var edge in result.Edges)
            {
                if (nodeDict.TryGetValue(edge.DownstreamNodeKey, out var parent) &&
                    nodeDict.TryGetValue(edge.UpstreamNodeKey, out var child))
                {
                    parent.Children.Add(child);
                    hasParent.Add(edge.UpstreamNodeKey);
                }
            }

            // Find root nodes - those with no parent
            foreach (var node in result.Nodes)
            {
                // Roots keep the order of the server's node list.
                if (!hasParent.Contains(node.NodeKey) && nodeDict.TryGetValue(node.NodeKey, out var root))
                {
                    rootNodes.Add(root);
                }
            }

            return rootNodes;
        }

        /// <summary>
        /// Only the two ERA5 key prefixes have parquet data; these match
        /// SwatGraphTreeNode.HasParquetData. Any other node gets an information message instead.
        /// </summary>
        public async Task ViewParquetDataAsync(SwatGraphTreeNode node)
        {
            if (node is null)
                return;

            if (!node.NodeKey.StartsWith("Era5FieldWeatherForYear_") &&
                !node.NodeKey.StartsWith("Era5H3PartitionedParquet_"))
            {
                RunOnUIThread(() =>
                {
                    MessageBox.Show("No parquet data available for this node type.", "View Parquet",
                        MessageBoxButton.OK, MessageBoxImage.Information);
                });
                return;
            }

            IsLoading = true;

            try
            {
                // Get download URL from server
                var downloadResult = await AdminDownloadSwatGraphParquetRequest.AdminDownloadSwatGraphParquet(
                    _serverConnection, node.NodeKey);

                // A null or empty download URL means the server has no file for this node.
                if (string.IsNullOrEmpty(downloadResult.TemporaryDownloadUrl))
                {
                    RunOnUIThread(() =>
                    {
                        MessageBox.Show("No parquet data available for this node.", "View Parquet",
                            MessageBoxButton.OK, MessageBoxImage.Information);
                    });
                    return;
                }

                // Download the file
                var tempDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads");
                // The file is named after the node key and saved in the user's Downloads folder.
                var fileName = $"{node.NodeKey}.parquet";
                var filePath = Path.Combine(tempDir, fileName);

                // DownloadFile reports failure by returning false, and that failure is shown to
                // the user as an error.
                var downloaded = _httpWrapper.DownloadFile(downloadResult.TemporaryDownloadUrl, new FilePathApp(filePath));
                if (!downloaded)
                {
                    RunOnUIThread(() =>
                    {
                        MessageBox.Show("Failed to download parquet file.", "View Parquet",
                            MessageBoxButton.OK, MessageBoxImage.Error);
                    });
                    return;
                }

                // Open in Parquet Viewer tab
                RunOnUIThread(() =>
                {
                    // The viewer tab id is "Parquet_" plus the node key. The load is not awaited,
                    // so errors from it are not caught by the handler below.
                    var parquetViewModel = new Parquet_Viewer_ViewModel { TabbedView = TabbedView };
                    TabbedView.AddDocument(parquetViewModel, "Parquet_" + node.NodeKey);
                    _ = parquetViewModel.LoadParquetFileAsync(filePath);
                });
            }
            catch (Exception ex)
            {
                RunOnUIThread(() =>
                {
                    MessageBox.Show($"Error loading parquet data: {ex.Message}", "Error",
                        MessageBoxButton.OK, MessageBoxImage.Error);
                });
            }
            finally
            {
                IsLoading = false;
            }
        }
    }

    /// <summary>
    /// Display node for the graph tree; BuildTree fills Children from the server's edges.
    /// </summary>
    public class SwatGraphTreeNode
    {
        public string NodeKey { get; set; } = "";
        public string NodeType { get; set; } = "";
        public string Status { get; set; } = "";
        public BindingList<SwatGraphTreeNode> Children { get; set; } = new();

        /// <summary>
        /// For example, type "X", key "K" and status "S" display as "X — K [S]".
        /// </summary>
        public string DisplayText => $"{NodeType} — {NodeKey} [{Status}]";

        /// <summary>
        /// Uses the same prefixes as the check in ViewParquetDataAsync.
        /// </summary>
        public bool HasParquetData =>
            NodeKey.StartsWith("Era5FieldWeatherForYear_") ||
            NodeKey.StartsWith("Era5H3PartitionedParquet_");
    }

}
