/*
 * Carries only a FogBugz person id, which is sent as ixPersonEditedBy when Wiki.AddArticle is
 * given a person.
 */
namespace Ixvatro.Utility.Publisher.FogBugz
{
    public class Person
    {
        public string Id { get; set; }
    }
}
