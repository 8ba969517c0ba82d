/*
 * Builds the linked service shared by retail service nodes. The general base translator creates
 * it, then three settings are added for encrypted endpoints, host verification and peer
 * verification, each with false for the flag. Unlike the per-node translators, it opens no log
 * event of its own.
 */
using Ixvatro.Biml.AdfEmitter;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
  public class RetailServicesLinkedServiceBaseTranslator
  {
    /// <summary>
    /// Returns the general base linked service with the three encryption and verification fields
    /// added; callers can add further fields to the returned object.
    /// </summary>
    internal static LinkedService GetLinkedService(Context context, AstAdfRetailServicesLinkedServiceBaseNode linkedServiceNode) {
      LinkedService linkedService = LinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
      linkedService.Properties.TypeProperties.AddSimple(context, "useEncryptedEndpoints", linkedServiceNode.UseEncryptedEndpoints, AstAdfRetailServicesLinkedServiceBaseNode.UseEncryptedEndpointsDefaultValue, false, linkedServiceNode?.GetType(), nameof (AstAdfRetailServicesLinkedServiceBaseNode.UseEncryptedEndpoints));
      linkedService.Properties.TypeProperties.AddSimple(context, "useHostVerification", linkedServiceNode.UseHostVerification, AstAdfRetailServicesLinkedServiceBaseNode.UseHostVerificationDefaultValue, false, linkedServiceNode?.GetType(), nameof (AstAdfRetailServicesLinkedServiceBaseNode.UseHostVerification));
      linkedService.Properties.TypeProperties.AddSimple(context, "usePeerVerification", linkedServiceNode.UsePeerVerification, AstAdfRetailServicesLinkedServiceBaseNode.UsePeerVerificationDefaultValue, false, linkedServiceNode?.GetType(), nameof (AstAdfRetailServicesLinkedServiceBaseNode.UsePeerVerification));
      return linkedService;
    }
  }
}
