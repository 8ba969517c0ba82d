/*
 * Defines a two-value enum of authentication kinds: Office365 and Ifd.
 */
namespace Ixvatro.Languages.Biml.DataFactory
{
    public enum AdfDynamicsCrmAuthenticationType
    {
        Office365,
        Ifd
    }
}
