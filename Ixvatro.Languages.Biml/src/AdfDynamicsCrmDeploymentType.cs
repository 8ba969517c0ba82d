/*
 * Defines a two-value enum of deployment kinds: Online and OnPremisesWithIfd.
 */
namespace Ixvatro.Languages.Biml.DataFactory
{
    public enum AdfDynamicsCrmDeploymentType
    {
        Online,
        OnPremisesWithIfd
    }
}
