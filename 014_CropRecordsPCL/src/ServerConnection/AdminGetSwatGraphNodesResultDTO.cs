/*
 * Defines the request, a field ID and a year, and the result shape for the Swat graph query: a
 * flat list of nodes identified by string keys, plus edges linking them.
 */
using CropRecordsPCL.ServerConnection;

namespace CropRecordsPCL.ServerConnection;

public class AdminGetSwatGraphNodesRequestDTO
{
    public Guid FieldID { get; set; } = Guid.Empty;
    public int Year { get; set; }
}

public class AdminGetSwatGraphNodesResultDTO
{
    public List<AdminSwatGraphNodeDTO> Nodes { get; set; } = new List<AdminSwatGraphNodeDTO>();
    public List<AdminSwatGraphEdgeDTO> Edges { get; set; } = new List<AdminSwatGraphEdgeDTO>();
}

public class AdminSwatGraphNodeDTO
{
    public string NodeKey { get; set; } = "";
    public string NodeType { get; set; } = "";
    public string Status { get; set; } = "";
    public DateTime DateCreated { get; set; }
}

public class AdminSwatGraphEdgeDTO
{
    /// <summary>
    /// Both ends of an edge are node key strings, not object references, so callers match them
    /// against NodeKey themselves.
    /// </summary>
    public string UpstreamNodeKey { get; set; } = "";
    public string DownstreamNodeKey { get; set; } = "";
}
