/*
 * Re-points an Office workbook's add-in customization at the deployment manifest in the install
 * folder. The installer runs RetargetVstoManifest, which reads the base folder from a session
 * property, builds the workbook, assembly and manifest paths, logs them and passes them to
 * RewriteManifest. RewriteManifest removes any existing customization before adding the new one,
 * so AddCustomization always starts from an uncustomized document.
 */
using System;
using System.IO;
using Microsoft.Deployment.WindowsInstaller;
using Microsoft.VisualStudio.Tools.Applications;

namespace VstoCustomActions
{
    public class CustomActions
    {
        /// <summary>
        /// Written into the workbook by every AddCustomization call, so each run attaches the same
        /// solution identity.
        /// </summary>
        static readonly Guid SolutionID = new Guid("4155437f-43db-423d-b9ed-bc96e551bc37");

        [CustomAction]
        public static ActionResult RetargetVstoManifest(Session session)
        {
            try
            {
                var basePath = session["CAMANIFESTBASEDIR"];
                session.Log("Ixvatro - CA - Base Path: " + basePath);

                var documentPath = Path.Combine(basePath, @"BimlFlex.xlsx");
                var assemblyPath = Path.Combine(basePath, @"BimlFlexAddin.dll");
                var deploymentManifestPath = new Uri(Path.Combine(basePath, @"BimlFlexAddin.vsto"));

                session.Log("Ixvatro - CA - Document Path: " + documentPath);
                session.Log("Ixvatro - CA - Assembly Path: " + assemblyPath);
                session.Log("Ixvatro - CA - deployment Manifest Path: " + deploymentManifestPath);

                RewriteManifest(session, documentPath, assemblyPath, deploymentManifestPath);
            }
            catch (Exception e)
            {
                session.Log("Ixvatro - CA - ERROR: " + e);
                // Rethrowing after logging, rather than returning a failure result, lets the
                // exception reach the installer.
                throw;
            }
            return ActionResult.Success;
        }

        private static void RewriteManifest(Session session, string documentPath, string assemblyPath, Uri deploymentManifestPath)
        {
            // If the workbook is missing, nothing changes and the action still returns Success.
            if (File.Exists(documentPath))
            {
                if (ServerDocument.IsCustomized(documentPath))
                {
                    session.Log("Ixvatro - CA - Removing Customization");
                    ServerDocument.RemoveCustomization(documentPath);
                    session.Log("Ixvatro - CA - Removed Customization");
                }
                session.Log("Ixvatro - CA - Adding Customization");
                string[] resultMessages;
                ServerDocument.AddCustomization(documentPath, assemblyPath, SolutionID, deploymentManifestPath, true, out resultMessages);
                session.Log("Ixvatro - CA - Added Customization");
            }
        }
    }
}
