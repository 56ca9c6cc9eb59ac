namespace SoftWareWeb.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class SoftWare030101 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(SoftWare030101));
        
        string IMigrationMetadata.Id
        {
            get { return "202103010409199_SoftWare030101"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
