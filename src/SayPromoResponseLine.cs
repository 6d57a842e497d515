using System;

/// <summary>
/// One line of SayPromoResponse. Nothing in the game reads a line, so it holds no fields.
/// </summary>
[Serializable]
internal class SayPromoResponseLine
{
}
