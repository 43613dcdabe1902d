/// <summary>
/// Which part of the torn-paper puzzle a piece is: the dragged paper or the place it is checked at.
/// </summary>
public enum BodyType
{
    BreakPapersDrag,
    BreakPapersJiance,
}
