using PostSharp.Aspects;
using PostSharp.Patterns.Diagnostics;
using System.Text;
using WeR.Infrastructure.Interfaces.Panel;

namespace BL.Settings.PanelCommandManager
{
    /// <summary>
    /// Objeto {PanelCommandManagerStateHandleResultItem}.
    /// Contiene la informacion de un panel procesado por la {IPanelCommandManagerStateHandle}.
    /// </summary>
    public abstract class PanelCommandManagerStateHandleResultItem : IPanelCommandManagerStateHandleResultItem
    {
        /// <summary>
        /// Identificador del panel.
        /// </summary>
        public int PanelId { get; set; }

        /// <summary>
        /// Numero de la cuenta propietaria del panel.
        /// </summary>
        public string AccountNumber { get; set; }

        /// <summary>
        /// Texto descriptivo del resultado del procesamiento.
        /// </summary>
        public string ResultDescription => GetResultDescriptionString();

        /// <summary>
        /// Propiedad heredada de {IPanelCommandManagerStateHandleResultItem} que hace referencia a que clase de resultado es el item
        /// </summary>
        public PanelCommandManagerStateHandleResultItemStatusEnum ResultItemStatus { get; set; }

        /// <summary>
        /// Determina si el resultado del procesamiento del panel es correcto.
        /// </summary>
        /// <returns>
        /// Verdadero si el resultado es correcto.
        /// </returns>
        public bool IsSuccessResult()
        {
            // Only the Success status counts as success; any other value, including ones added to
            // the enum later, is treated as a failure.
            return ResultItemStatus == PanelCommandManagerStateHandleResultItemStatusEnum.Success;
        }

        /// <summary>
        /// Each derived outcome decides the panel's next batch status from the status it has now,
        /// so the same outcome can move different panels to different states.
        /// </summary>
        public abstract BatchPanelStatus GetNewStatus(BatchPanelStatus currentStatus);

        /// <summary>
        /// Each derived outcome decides whether the panel's retry information is updated after this
        /// result.
        /// </summary>
        public abstract bool ShouldUpdateRetry();

        /// <summary>
        /// Obtenemos una instancia del item del panel como texto.
        /// </summary>
        /// <returns>
        /// Una descripcion del item en texto.
        /// </returns>
        public override string ToString()
        {
            var sb = new StringBuilder();

            sb.AppendLine($"PanelId: {PanelId}");
            sb.AppendLine($"AccountNumber: {AccountNumber}");
            // ResultDescription is built on each read by the derived class, so this text reflects
            // the item's state when ToString runs.
            sb.AppendLine($"ResultDescription: {ResultDescription}");

            // AppendLine ends every entry with Environment.NewLine, so the text ends with a line
            // break.
            return sb.ToString();
        }

        /// <summary>
        /// Retorna una descripcion textual del resultado del procesamiento de un panel.
        /// </summary>
        protected abstract string GetResultDescriptionString();
    }
}
