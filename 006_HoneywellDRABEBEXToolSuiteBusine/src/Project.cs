namespace Honeywell.DRABEBEX.ToolSuite.BusinessEntities {
    /// <summary>
    /// A user's project in the tool suite; its Id and UserOid come from PersistentObject.
    /// </summary>
    public class Project : PersistentObject {

        public string ProjectName { get; set; }
    }
}
