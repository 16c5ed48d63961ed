/*
 * Exposes the serial port settings of an object for reading and writing.
 */
namespace Infrastructure
{
    public interface ISerialCommSettings
    {
       COMPortSettings CommSettings { get; set; }
    }
}
