<?xml version="1.0" encoding="utf-8"?>
<!-- A piece that the report lists beside its main stylesheet. In the plain form the main sheet
     lays out the whole report, so this piece adds no templates. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:fo="http://www.w3.org/1999/XSL/Format"/>
