/// <summary>
/// Names three result kinds; Nakladovy comes first, so it is zero and the default.
/// </summary>
internal enum ResultKind
{
Nakladovy,
Vynosovy,
HospodarskyVysledek
}
