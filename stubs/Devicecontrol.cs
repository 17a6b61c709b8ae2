// Stand-in for the maker's device-control types (Ixvera.IFace.Devicecontrol).
namespace Ixvera.IFace.Devicecontrol
{
    public enum FeedDirection { LongEdges, ShortEdges }

    public enum InsertType { DATACONST_INSERTTYPE_NONE, DATACONST_INSERTTYPE_CUT, DATACONST_INSERTTYPE_DUPLICATE }

    public class MediaIdentifier
    {
        public int CycleCount { get; set; }
        public string Description { get; set; }
        public InsertType InsertType { get; set; }
        public int Length { get; set; }
        public string MediaColor { get; set; }
        public string Name { get; set; }
        public bool Oriented { get; set; }
        public int Punchcount { get; set; }
        public bool Tab { get; set; }
        public int Weight { get; set; }
        public int Width { get; set; }
    }
}
