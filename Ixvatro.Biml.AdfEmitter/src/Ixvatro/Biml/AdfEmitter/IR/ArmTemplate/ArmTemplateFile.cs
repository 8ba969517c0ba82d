/*
 * Represents one emitted ARM template file by its label, file name and text content, plus the
 * other template files it depends on.
 */
namespace Ixvatro.Biml.AdfEmitter.IR.ArmTemplate
{
    using System.Collections.Generic;

    internal class ArmTemplateFile
    {
        public string Label { get; set; }
        public string Filename { get; set; }
        public string Content { get; set; }
        public List<ArmTemplateFile> DependsOn { get; private set; }

        public ArmTemplateFile()
        {
            this.DependsOn = new List<ArmTemplateFile>();
        }
    }
}
