namespace SoldeVex.Bahnplan
{
}
