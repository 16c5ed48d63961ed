namespace Fr.RalreTix.GALDELIO.Qcad.Interop
{
}
