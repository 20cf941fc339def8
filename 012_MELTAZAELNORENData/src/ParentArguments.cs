namespace MELTAZA.ELNOREN.Data
{
}
