namespace Assets.Scripts.Menu
{
    /// <summary>
    /// MenuController - base of menu screens; their buttons report clicks here by id.
    /// </summary>
    public class MenuController : GameController
    {
        /// <summary>
        /// Called by a ButtonController of the scene; sender is null when code raises the click.
        /// </summary>
        public virtual void RaiseButtonClicked(string id, ButtonController sender)
        {
        }
    }
}
