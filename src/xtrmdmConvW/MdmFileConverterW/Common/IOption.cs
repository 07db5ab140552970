/*
 * Switches deciding which kinds of forced data columns get kept.
 */
namespace Agilent.B1500.MdmFileConversion.Common
{
    public interface IOption
    {
        bool OutputForceValueUltra { get; }

        bool OutputForceValueDigital { get; }

        bool OutputForceValueOthers { get; }
    }
}
