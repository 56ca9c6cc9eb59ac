/*
 * Defines the schema step Entity Framework applies for this migration: Up creates nine tables and
 * Down removes them again. Five tables form a chain of optional foreign keys, from AppInfoDetail
 * to Edition_info to Default_edition to Down to TheDefault, and AppInfoDetail also points at Logo.
 * AppInfo, Categoryinfo and SoftWare stand alone with string primary keys. The partial class is
 * joined with the generated half above, which supplies the migration Id and the stored Target
 * model. Down undoes Up by removing constraints first, then indexes, then tables.
 */
namespace SoftWareWeb.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class SoftWare030101 : DbMigration
    {
        /// <summary>
        /// Runs when the migrator moves forward past this migration. Columns are required unless
        /// they are declared with no nullable argument, as the foreign key columns,
        /// releaseDescription and version_string are.
        /// </summary>
        public override void Up()
        {
            // Detail rows get a database-generated long key. logo_id and edition_info_id may be
            // null, so a row can exist without a logo or edition record. Each of these columns
            // gets an index so that joins and constraint checks on it can avoid a table scan. icon
            // here is a long, while AppInfo.icon is a string of up to 255 characters.
            CreateTable(
                "dbo.AppInfoDetail",
                c => new
                    {
                        id = c.Long(nullable: false, identity: true),
                        icon = c.Long(nullable: false),
                        firmware = c.String(nullable: false, unicode: false),
                        description = c.String(nullable: false, unicode: false),
                        mobile_product_type = c.String(nullable: false, unicode: false),
                        mobile_product_name = c.String(nullable: false, unicode: false),
                        mobile_version_status = c.Int(nullable: false),
                        version = c.String(nullable: false, unicode: false),
                        mobile_file = c.String(nullable: false, unicode: false),
                        mobile_version = c.Int(nullable: false),
                        mobile_ver_status = c.Int(nullable: false),
                        tablet_product_type = c.String(nullable: false, unicode: false),
                        tablet_product_name = c.String(nullable: false, unicode: false),
                        tablet_version_status = c.Int(nullable: false),
                        tablet_version = c.String(nullable: false, unicode: false),
                        tablet_file = c.String(nullable: false, unicode: false),
                        tablet_ver_status = c.Int(nullable: false),
                        logo_id = c.Long(),
                        edition_info_id = c.Long(),
                    })
                .PrimaryKey(t => t.id)
                .ForeignKey("dbo.Edition_info", t => t.edition_info_id)
                .ForeignKey("dbo.Logo", t => t.logo_id)
                .Index(t => t.edition_info_id)
                .Index(t => t.logo_id);
            
            // Edition_info rows reference Default_edition through the nullable Default_edition_id
            // column, which is indexed like the other foreign key columns.
            CreateTable(
                "dbo.Edition_info",
                c => new
                    {
                        id = c.Long(nullable: false, identity: true),
                        edition_id = c.String(nullable: false, unicode: false),
                        device_id = c.String(nullable: false, unicode: false),
                        Default_edition_id = c.Long(),
                    })
                .PrimaryKey(t => t.id)
                .ForeignKey("dbo.Default_edition", t => t.Default_edition_id)
                .Index(t => t.Default_edition_id);
            
            // Default_edition links onward to Down through down_id. No cascade delete is
            // requested, so a Down row still referenced here cannot simply be deleted.
            CreateTable(
                "dbo.Default_edition",
                c => new
                    {
                        id = c.Long(nullable: false, identity: true),
                        edition_id = c.String(nullable: false, unicode: false),
                        device_id = c.String(nullable: false, unicode: false),
                        down_id = c.Long(),
                    })
                .PrimaryKey(t => t.id)
                .ForeignKey("dbo.Down", t => t.down_id)
                .Index(t => t.down_id);
            
            // Down points at TheDefault through the nullable Default_id column, and both tables
            // require a file_URL value.
            CreateTable(
                "dbo.Down",
                c => new
                    {
                        id = c.Long(nullable: false, identity: true),
                        file_URL = c.String(nullable: false, unicode: false),
                        Default_id = c.Long(),
                    })
                .PrimaryKey(t => t.id)
                .ForeignKey("dbo.TheDefault", t => t.Default_id)
                .Index(t => t.Default_id);
            
            // TheDefault and Logo are the ends of the chain: they reference nothing, so their rows
            // can be inserted before any row that points at them.
            CreateTable(
                "dbo.TheDefault",
                c => new
                    {
                        id = c.Long(nullable: false, identity: true),
                        file_URL = c.String(nullable: false, unicode: false),
                    })
                .PrimaryKey(t => t.id);
            
            // Logo holds a required uri string and is referenced only by AppInfoDetail.logo_id.
            CreateTable(
                "dbo.Logo",
                c => new
                    {
                        id = c.Long(nullable: false, identity: true),
                        uri = c.String(nullable: false, unicode: false),
                    })
                .PrimaryKey(t => t.id);
            
            // AppInfo has no foreign keys, and its key is a supplied string of at most 32
            // characters rather than an identity. Default_edition_id is a string of at most 16
            // characters and Edition_Info_Id is an unbounded string, so neither is tied at
            // database level to the long keys of the tables with those names. createtime and
            // updatetime use precision 0, so they keep whole seconds only. releaseDescription is
            // the only column that may be null.
            CreateTable(
                "dbo.AppInfo",
                c => new
                    {
                        Guid = c.String(nullable: false, maxLength: 32, storeType: "nvarchar"),
                        icon = c.String(nullable: false, maxLength: 255, storeType: "nvarchar"),
                        firmware = c.String(nullable: false, unicode: false),
                        description = c.String(nullable: false, unicode: false),
                        product_type = c.String(nullable: false, unicode: false),
                        product_name = c.String(nullable: false, unicode: false),
                        version_status = c.String(nullable: false, unicode: false),
                        version = c.String(nullable: false, unicode: false),
                        latest_date = c.Double(nullable: false),
                        Default_edition_id = c.String(nullable: false, maxLength: 16, storeType: "nvarchar"),
                        Edition_Info_Id = c.String(nullable: false, unicode: false),
                        device_id = c.Long(nullable: false),
                        config_url = c.String(nullable: false, unicode: false),
                        file_url = c.String(nullable: false, unicode: false),
                        file_size = c.Int(nullable: false),
                        file_md5 = c.String(nullable: false, unicode: false),
                        accesorry = c.Int(nullable: false),
                        uploader = c.Int(nullable: false),
                        hotfix = c.Int(nullable: false),
                        hotfix_version = c.Int(nullable: false),
                        is_online = c.Boolean(nullable: false),
                        sha1 = c.Int(nullable: false),
                        is_binary = c.Int(nullable: false),
                        workFlowState = c.Int(nullable: false),
                        releaseDescription = c.String(unicode: false),
                        createtime = c.DateTime(nullable: false, precision: 0),
                        updatetime = c.DateTime(nullable: false, precision: 0),
                        release_time = c.Int(nullable: false),
                        releaser = c.String(nullable: false, maxLength: 32, storeType: "nvarchar"),
                    })
                .PrimaryKey(t => t.Guid);
            
            // parent is a plain string with no constraint, so the database does not check that a
            // category's parent matches an existing cid.
            CreateTable(
                "dbo.Categoryinfo",
                c => new
                    {
                        cid = c.String(nullable: false, maxLength: 32, storeType: "nvarchar"),
                        name = c.String(nullable: false, unicode: false),
                        parent = c.String(nullable: false, unicode: false),
                        type = c.String(nullable: false, unicode: false),
                        descrption = c.String(nullable: false, unicode: false),
                        name_zh = c.String(nullable: false, unicode: false),
                        name_eng = c.String(nullable: false, unicode: false),
                        name_ja = c.String(nullable: false, unicode: false),
                    })
                .PrimaryKey(t => t.cid);
            
            // version_string is a nullable binary column, while every other column is required.
            // The two dates keep whole seconds only.
            CreateTable(
                "dbo.SoftWare",
                c => new
                    {
                        Guid = c.String(nullable: false, maxLength: 32, storeType: "nvarchar"),
                        version = c.Int(nullable: false),
                        createdDate = c.DateTime(nullable: false, precision: 0),
                        updatedDate = c.DateTime(nullable: false, precision: 0),
                        version_string = c.Binary(),
                        description = c.String(nullable: false, unicode: false),
                        ownerID = c.Int(nullable: false),
                        orgID = c.Int(nullable: false),
                        model = c.Int(nullable: false),
                        status = c.Int(nullable: false),
                        os = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Guid);
            
        }
        
        /// <summary>
        /// Runs when the database is migrated back below this migration, and must leave no object
        /// that Up created.
        /// </summary>
        public override void Down()
        {
            // Foreign keys are dropped first, because a table or index still used by a constraint
            // cannot be removed.
            DropForeignKey("dbo.AppInfoDetail", "logo_id", "dbo.Logo");
            DropForeignKey("dbo.AppInfoDetail", "edition_info_id", "dbo.Edition_info");
            DropForeignKey("dbo.Edition_info", "Default_edition_id", "dbo.Default_edition");
            DropForeignKey("dbo.Default_edition", "down_id", "dbo.Down");
            DropForeignKey("dbo.Down", "Default_id", "dbo.TheDefault");
            // The supporting indexes are dropped only after the constraints that relied on them
            // are gone.
            DropIndex("dbo.Down", new[] { "Default_id" });
            DropIndex("dbo.Default_edition", new[] { "down_id" });
            DropIndex("dbo.Edition_info", new[] { "Default_edition_id" });
            DropIndex("dbo.AppInfoDetail", new[] { "logo_id" });
            DropIndex("dbo.AppInfoDetail", new[] { "edition_info_id" });
            // With all constraints gone, the tables no longer depend on each other; they are
            // dropped in the reverse of their creation order in Up.
            DropTable("dbo.SoftWare");
            DropTable("dbo.Categoryinfo");
            DropTable("dbo.AppInfo");
            DropTable("dbo.Logo");
            DropTable("dbo.TheDefault");
            DropTable("dbo.Down");
            DropTable("dbo.Default_edition");
            DropTable("dbo.Edition_info");
            DropTable("dbo.AppInfoDetail");
        }
    }
}
