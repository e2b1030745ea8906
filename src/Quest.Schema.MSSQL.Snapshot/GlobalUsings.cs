// The script field catalog is written Fields.<Script>.<field> across the load code.
global using Fields = Quest.Schema.MSSQL.Snapshot.Fields;
