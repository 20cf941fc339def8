/*
 * Keeps a group of editor definitions with no repeats. Adding an entry that Contains already finds
 * does nothing, and removing an absent entry does nothing. The list returned by EditorDefinitions
 * can still be changed directly, which bypasses these checks.
 */
using System;
using System.Collections.Generic;

namespace MELTAZA.ELNOREN.Applications
{
    public class EditorDefinitionCombination
    {
        private List<IEditorDefinition> editorDefinitions = new List<IEditorDefinition>();

        public List<IEditorDefinition> EditorDefinitions
        {
            get { return editorDefinitions; }
        }

        public void AddEditorDefinition(IEditorDefinition editorDefinition)
        {
            if (!EditorDefinitions.Contains(editorDefinition))
            {
                EditorDefinitions.Add(editorDefinition);
            }
        }

        public void RemoveEditorDefinition(IEditorDefinition editorDefinition)
        {
            if (EditorDefinitions.Contains(editorDefinition))
            {
                EditorDefinitions.Remove(editorDefinition);
            }
        }
    }
}
