/// <summary>
/// Names the language codes; Vychozi comes first, so it is zero and the default.
/// </summary>
internal enum LanguageCode
{
Vychozi,
CSY,
ENG,
DE,
ES,
FR,
IT,
PLK,
HUN,
PT,
DAN,
ETI,
FIN,
ISL,
LTH,
LVI,
NOR,
ROM,
SE,
SLV,
SKY,
IV
}
