/*
 * Hands out FieldHydrology_Desktop objects bound to the context's current UserDBInfo, either for a
 * given id or built without one, and defines event arguments that carry a field id.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL;
using System;

namespace CropRecordsClientDB{
    [SRRepo]
    public class FieldHydrologyRepository:IFieldHydrologyRepository{
        
        private CRDataContext _dataContext;

        public FieldHydrologyRepository(CRDataContext dataContext){
            _dataContext = dataContext;
        }

        public IFieldHydrology GetByID(Guid id){
            return new FieldHydrology_Desktop(_dataContext.UserDBInfo,id);
        }

        public IFieldHydrology CreateNew() {
            return new FieldHydrology_Desktop(_dataContext.UserDBInfo);
        }

    }

    public class FieldHydrology_EventArgs:CR_EventArgs {
        /// <summary>
        /// Stays Guid.Empty unless the sender sets a field.
        /// </summary>
        public Guid FieldID=Guid.Empty;
    }
}
