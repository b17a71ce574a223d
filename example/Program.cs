// Deletes one NC or ND invoice: dotnet run --project example -- EMPRESAID YYYY-MM-DD FECABID
using System;
using System.Globalization;
using GeneXus.Programs;

new eliminarfefacturaconer().execute( long.Parse( args[0] ), DateTime.ParseExact( args[1], "yyyy-MM-dd", CultureInfo.InvariantCulture ), long.Parse( args[2] ) );
