/*
 * Attribute carrying a group name and a description, both set only by its constructor and
 * read-only afterwards.
 */
using System;

namespace CharMapMe
{
    public class ControlGeneratorAttribute : Attribute
    {
        public string Group { get; private set; }
        public string Description { get; private set; }
        public ControlGeneratorAttribute(string group, string description)
        {
            Group = group;
            Description = description;
        }
    }
}
