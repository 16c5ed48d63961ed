/*
 * Lists the graphics implementations that can be selected, each with a fixed numeric value.
 */
using System.Drawing.Imaging;

using EvreBex;

using LANSATO;

using ValmeVan;
using JallaNex;

using Infrastructure;

public enum E_IPGraphicsImpl
{
    GDI_STANDARD  = 0,
    MIL           = 1,
};
