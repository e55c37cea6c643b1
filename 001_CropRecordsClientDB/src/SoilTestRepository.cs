/*
 * Implements ISoilTestRepository by building SoilTest objects from the injected data context's
 * UserDBInfo, either without an id for a new record or with the caller's id.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL;

using CropRecordsPCL.Models;

namespace CropRecordsClientDB {
    [SRDISingletonAsInterfaces]
    public class SoilTestRepository : ISoilTestRepository {

        private CRDataContext dataContext;

        /// <summary>
        /// The context is kept for the repository's lifetime and read on every call, so both
        /// factory methods see its current UserDBInfo.
        /// </summary>
        public SoilTestRepository(CRDataContext dataContext) {
            this.dataContext = dataContext;
        }
        public ISoilTest CreateNew() {
            return new SoilTest(this.dataContext.UserDBInfo);
        }
        public ISoilTest GetByID(Guid id) {
            return new SoilTest(this.dataContext.UserDBInfo, id);
        }
    }
}
