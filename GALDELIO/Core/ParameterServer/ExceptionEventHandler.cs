namespace GALDELIO.Core.ParameterServer
{
    public delegate void ExceptionEventHandler(object sender, ExceptionEventArgs e);
}
