/*
 * A paragraph tab stop, given as its alignment and position.
 */
namespace RtfPipe {

  public class ParagraphTab {
    public TextAlignment Alignment { get; set; }
    public UnitValue Position { get; set; }
  }
}
