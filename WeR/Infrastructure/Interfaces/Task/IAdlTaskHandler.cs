namespace WeR.Infrastructure.Interfaces.Task
{
    /// <summary>
    /// The panel's configuration tasks: each save of its rules gives one to carry out.
    /// </summary>
    public interface IAdlTaskHandler
    {
        /// <summary> Opens a task for the configuration set; the panel's earlier open tasks are replaced by it. </summary>
        void CreateNewTaskAndHandlePrevTasks(int panelId, int configurationSetId);
    }
}
