/*
 * Holds one database object's schema, name, id, type and create script. Assigning CreateScript
 * stores the SQL already wrapped for execution through sp_executesql in the configured database.
 * The getter returns the wrapped form, not the text that was assigned.
 */
using System;

namespace Helper
{
    public class ObjectDefn
    {
        /// <summary>
        /// Starts empty and unwrapped. Only the setter wraps, so the parameterless constructor
        /// leaves it "".
        /// </summary>
        private string createScript = "";

        public ObjectDefn()
        {

        }

        public ObjectDefn(string nameOfObject)
        {
            NameOfObject = nameOfObject;
        }

        public ObjectDefn(string schema, string nameOfObject, string objectID, DatabaseObjectTypes objectType, string createScript)
        {
            Schema = schema;
            NameOfObject = nameOfObject;
            ObjectID = objectID;
            ObjectType = objectType;
            CreateScript = createScript;
        }

        public string Schema { get; set; }
        public string NameOfObject { get; set; }
        public string ObjectID { get; set; }

        void GenerateTrueScript()
        {
            // Doubles single quotes so the text fits inside the N'...' literal. For example, it's
            // becomes EXEC <DBName>..sp_executesql N'it''s'.
            createScript = createScript.Replace("'", "''");
            createScript = "EXEC " + Properties.Settings.Default.DBName + @"..sp_executesql N'" + createScript + "'";
        }
        public string CreateScript
        {
            get
            {
                return createScript;
            }
            set
            {
                createScript = value;
                // Wrapping runs on every assignment, so assigning the getter's value back nests a
                // second EXEC wrapper.
                GenerateTrueScript();
            }
        }

        public DatabaseObjectTypes ObjectType { get; set; }
    }

}
