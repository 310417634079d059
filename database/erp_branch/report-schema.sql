-- Columns the report layouts of the area report services read that the tables above lack.
-- The item card transactions report (Areas/Inventory/Reports/ItemCardTransactions.trdx) and its search screen
-- (ItemCardReport) read the item of a store transaction line.
ALTER TABLE inv.storetransactiondetail ADD COLUMN IF NOT EXISTS itemcode integer;
