/*
 * Adds the explicit IFrameworkItem.ForceNotifyPropertyChanged implementation to this partial
 * class, forwarding the call to the inherited base method so callers using the interface reach
 * that notification logic.
 */
#pragma warning disable 1570,1591

namespace Ixvatro.Biml.DacpacEmitter.Model 
{
  public partial class DataSchemaModel : AstNode, Ixvatro.Flow.FlowFramework.Model.IRootItem, Ixvatro.Flow.FlowFramework.Model.ISymbolTableProvider, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, System.ComponentModel.INotifyPropertyChanged, Ixvatro.Utility.Xml.IXObjectMappingProvider, Ixvatro.Flow.FlowFramework.Validation.IValidationInfo, System.ComponentModel.IDataErrorInfo
  {
    void Ixvatro.Flow.FlowFramework.Model.IFrameworkItem.ForceNotifyPropertyChanged(string propertyName)
    {
        base.ForceNotifyPropertyChanged(propertyName);
    }

  } // DataSchemaModel class
} // Ixvatro.Biml.DacpacEmitter.Model namespace

#pragma warning restore 1570,1591
