/*
 * Supplies the insectobservationdetails schema by adding its CREATE TABLE statement to a
 * caller-owned list of pending changes. InitializeData adds no seed rows.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB;

public static class InsectObservationDetail_DB {
  public static void CreateTable(List<string> ChangesToMake) {
    ChangesToMake.Add("CREATE TABLE insectobservationdetails(insectobservationdetailid GUID NOT NULL,weedobservationid GUID NOT NULL,deleted INTEGER DEFAULT 0,severity Text,distribution Text,insectname Text,datecreated INTEGER DEFAULT 0,CONSTRAINT insectobservationdetails_pkey PRIMARY KEY (insectobservationdetailid));");
  }
  public static void InitializeData(DBInfo dbinfo) {
  }
}
