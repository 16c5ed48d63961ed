#region Using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;



#endregion

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Classe representant un noeud d'un outil
    /// </summary>
    internal class ToolNode : TreeNode
    {
        #region Fields
        /// <summary>
        /// Classe d'outil source du noeud.
        /// </summary>
        private ToolClass myToolClass;
        /// <summary>
        /// Tache existantes de l'outil.
        /// </summary>
        private List<TaskNode> myTaskNodes;

        #endregion

        #region Properties

        /// <summary>
        /// Classe de l'outil.
        /// </summary>
        public ToolClass ToolClass
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.myToolClass;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                this.myToolClass = value;
            }
        }

        /// <summary>
        /// Liste des taches de l'outil.
        /// </summary>
        internal List<TaskNode> TaskNodes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.myTaskNodes;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                this.myTaskNodes = value;
            }
        }
        #endregion

        #region Public

        /// <summary>
        /// Ajoute un noeud de tache pour cette classe d'outil. 
        /// </summary>
        /// <param name="theTaskNode">Task to add.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddTaskNode(TaskNode theTaskNode)
        {
            // The task is kept in both the typed list and the visible tree; the two must be
            // changed together or SearchTaskNode and Tasks will disagree with the display.
            this.TaskNodes.Add(theTaskNode);
            this.Nodes.Add(theTaskNode);
        }

        /// <summary>
        /// Supprime le noeud.
        /// </summary>
        /// <param name="theTaskNode">Tache du noeud.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveTaskNode(TaskNode theTaskNode)
        {
            // Removing a node that is absent changes neither collection and raises no error.
            this.TaskNodes.Remove(theTaskNode);
            this.Nodes.Remove(theTaskNode);
        }

        /// <summary>
        /// Recherche un TaskNode suivant l'outil.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TaskNode SearchTaskNode(ToolTask theTask)
        {
            TaskNode returnValue = null;
            foreach (TaskNode theTaskNode in this.TaskNodes)
            {
                // Matching goes by IsEqual rather than by reference; the first match wins and null
                // means none was found.
                if (theTaskNode.Task.IsEqual(theTask) == true)
                {
                    returnValue = theTaskNode;
                    break;
                }
            }
            return returnValue;
        }


        /// <summary>
        /// Gets the tool list.
        /// </summary>
        public List<ToolTask> Tasks
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Each call builds a new list, so adding to it does not add a task node; any null
                // entry stays null.
                return this.TaskNodes.ConvertAll<ToolTask>(new Converter<TaskNode, ToolTask>(taskNodeToToolTask));
            }
        }

        #endregion
        #region Constructors and Destructor

		/// <summary>
		/// Constructeur.
		/// </summary>
		/// <param name="theTool">Classe d'outil du noeud.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ToolNode(ToolClass theTool)
			: base()
		{
			// The node text is taken from the tool name once; a later rename of the tool class
			// does not update the tree.
			base.Text = theTool.Name;
			this.ToolClass = theTool;
			this.TaskNodes = new List<TaskNode>();
		}
        #endregion

        #region Private

        /// <summary>
        /// converts a taskNode to a task.
        /// </summary>
        /// <param name="theTaskNode">Task to convert into.</param>
        /// <returns>The tool task.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ToolTask taskNodeToToolTask(TaskNode theTaskNode)
        {
            if (theTaskNode == null)
            {
                return null;
            }

            return theTaskNode.Task;
        }
        #endregion
    }
}
