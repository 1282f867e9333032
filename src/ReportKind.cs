/// <summary>
/// Names three report kinds; Report comes first, so it is zero and the default.
/// </summary>
internal enum ReportKind
{
Report,
SimpleReport,
SimpleGraphReport
}
