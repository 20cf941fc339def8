namespace MELTAZA.ELNOREN.Data
{
    /// <summary>
    /// To provide arguments for event fires for job & state data changes
    /// </summary>
    public delegate void DataChangedEventHandler ( object sender, DataChangedEventArgs e );

}
